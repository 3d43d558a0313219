/// <summary>
/// Named controller buttons, including face buttons and four directional inputs.
/// </summary>
public enum controllerKey
{
    LB,
    RB,
    Select,
    Start,
    X,
    Y,
    A,
    B,
    LS,
    RS,
    Left,
    Right,
    Down,
    Up
}
