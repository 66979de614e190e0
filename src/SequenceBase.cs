using System;

/// <summary>
/// A sequence of T, walked through the cursor that GetEnumerator hands out. The parts that every
/// cursor shares live here: the boxed current value, the source and an empty Refresh.
/// </summary>
internal abstract class SequenceBase<T>
{
    public abstract ISequence<T> GetEnumerator();

    public abstract T GetCurrent();

    public Object GetState()
    {
        return GetCurrent();
    }

    public void Reset()
    {
        throw new NotSupportedException();
    }

    public IStateHolder GetSource()
    {
        return (IStateHolder) GetEnumerator();
    }

    public void Refresh()
    {
    }
}

/// <summary>
/// The cursor of a SequenceBase: IStateHolder.IsReady moves to the next item, GetCurrent reads it
/// and Refresh ends the walk.
/// </summary>
internal interface ISequence<T> : IRefreshable
{
    T GetCurrent();
}
