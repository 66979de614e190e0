/// <summary>
/// Declares one parameterless Refresh method with no return value and no arguments.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
