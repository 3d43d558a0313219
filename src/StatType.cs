/// <summary>
/// Stat identifiers; only Invalid exists, which matches the stat count of zero.
/// </summary>
public enum StatType
{
    Invalid
}
