using System;

public sealed partial class MainForm
{
    private sealed partial class KeyPair
    {
        /// <summary>
        /// The third question shows Left.Low and Right.High = 7^Right.Low mod modulus; the answer is
        /// Right.High raised to Left.Low, the key both sides share.
        /// </summary>
        public UInt64 ComputeAnswer()
        {
            return MainForm.ReducedPowerMod(Right.High, Left.Low);
        }
    }
}
