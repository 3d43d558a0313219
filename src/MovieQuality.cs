/// <summary>
/// Two movie quality levels, low and high.
/// </summary>
public enum MovieQuality
{
    Low,
    High
}
