/// <summary>
/// When a button counts: every frame, on press, or on release.
/// </summary>
public enum buttonFrequency
{
    _Frame,
    _OnDown,
    _OnUp
}
