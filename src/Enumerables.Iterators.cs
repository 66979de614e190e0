using System;
using System.Threading;

internal static partial class Enumerables
{
    /// <summary>
    /// One move of a counting cursor: from 0 when fresh (state 0), else on from where it paused
    /// (state 1), by stride while below limit. A finished cursor stays at -1.
    /// </summary>
    private static Boolean Advance(ref Int32 state, ref Int32 index, ref Int32 current, Int32 limit, Int32 stride)
    {
        if (state == 0)
            index = 0;
        else if (state != 1)
            return false;
        state = -1;
        if (index >= limit)
            return false;
        current = index;
        index += stride;
        state = 1;
        return true;
    }

    /// <summary>
    /// Counts from 0 up to, not including, Current.
    /// </summary>
    internal sealed partial class CountingIterator
    {
        public override ISequence<Int32> GetEnumerator()
        {
            CountingIterator iterator = this;
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
                state = 0;
            else
                iterator = new CountingIterator(0);
            iterator.limit = Current;
            return iterator;
        }
        public override Int32 GetCurrent()
        {
            return currentValue;
        }
        public Boolean IsReady()
        {
            return Advance(ref state, ref index, ref currentValue, limit, 1);
        }
    }

    /// <summary>
    /// Every other index from 0 up to, not including, Current.
    /// </summary>
    internal sealed partial class SkippingIterator
    {
        public override ISequence<Int32> GetEnumerator()
        {
            SkippingIterator iterator = this;
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
                state = 0;
            else
                iterator = new SkippingIterator(0);
            iterator.skip = Current;
            return iterator;
        }
        public override Int32 GetCurrent()
        {
            return currentValue;
        }
        public Boolean IsReady()
        {
            return Advance(ref state, ref index, ref currentValue, skip, 2);
        }
    }

    /// <summary>
    /// Steps through the bytes of Value, lowest first, until no set bit is left.
    /// </summary>
    internal sealed partial class StepIterator
    {
        public override ISequence<Int32> GetEnumerator()
        {
            StepIterator iterator = this;
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
                state = 0;
            else
                iterator = new StepIterator(0);
            iterator.remaining = Value;
            return iterator;
        }
        public override Int32 GetCurrent()
        {
            return currentValue;
        }
        public Boolean IsReady()
        {
            if (state != 0 && state != 1)
                return false;
            state = -1;
            if (remaining == 0)
                return false;
            currentValue = remaining & 0xFF;
            remaining = (Int32) ((UInt32) remaining >> 8);
            state = 1;
            return true;
        }
    }
}
