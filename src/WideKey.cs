/// <summary>
/// Holds two unsigned 64-bit fields, Low and High, with no methods.
/// </summary>
public struct WideKey
{
    public ulong Low;
    public ulong High;
}
