/// <summary>
/// Kinds of button source: none, keyboard, mouse, controller or touch.
/// </summary>
public enum buttonType
{
    _None,
    _Keyboard,
    _Mouse,
    _Controller,
    _Touch
}
