/// <summary>
/// Declares a readiness check, a state getter returning object, and Reset.
/// </summary>
internal interface IStateHolder
{
    bool IsReady();
    object GetState();
    void Reset();
}
