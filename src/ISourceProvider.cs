/// <summary>
/// Supplies an IStateHolder through GetSource, the only member it declares.
/// </summary>
internal interface ISourceProvider
{
    IStateHolder GetSource();
}
