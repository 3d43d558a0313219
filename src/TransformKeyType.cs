/// <summary>
/// Transform action kinds; the only one is setting position.
/// </summary>
public enum transformKeyType
{
    SetPosition
}
