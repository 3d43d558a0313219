/// <summary>
/// Devices input can come from, with a separate value for the Steam controller.
/// </summary>
public enum InputSourceType
{
    Keyboard,
    Mouse,
    Touch,
    GamePad,
    SteamController
}
