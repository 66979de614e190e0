/// <summary>
/// How StringDecoder's first caller was reached: through reflection, from a trusted frame, or not.
/// </summary>
[System.Flags]
internal enum CallerFlags
{
    Reflection = 1,
    Trusted = 2,
    Untrusted = 4
}
