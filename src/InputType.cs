/// <summary>
/// Input kinds: none, a button, or an axis.
/// </summary>
public enum inputType
{
    _None,
    _Button,
    _Axis
}
