/// <summary>
/// Pairs name and description strings with a nested delegate type returning ulong.
/// </summary>
public struct NamedCallback
{
    public string Name;
    public string Description;
    public ValueProvider Provider;

    public delegate ulong ValueProvider();
}
