using System;
using System.Text;

/// <summary>
/// A fingerprint of this assembly's identity that StringDecoder folds into its key, so a renamed or
/// re-versioned assembly derives another key.
/// </summary>
internal static class TamperGuard
{
    /// <summary>
    /// The 64-bit FNV-1a hash of the assembly's full name.
    /// </summary>
    internal static Int64 ComputeFingerprint()
    {
        UInt64 hash = 14695981039346656037UL;
        foreach (Byte value in Encoding.UTF8.GetBytes(typeof(TamperGuard).Assembly.FullName))
        {
            hash = (hash ^ value) * 1099511628211UL;
        }
        return (Int64) hash;
    }
}
