/// <summary>
/// Input axis sources: none, a key, mouse axes and wheel, controller sticks, D-pad and triggers,
/// virtual joystick axes, and gyroscope axes.
/// </summary>
public enum axisType
{
    _None,
    _Key,
    _MouseX,
    _MouseY,
    _ControllerLeftJoystickX,
    _ControllerLeftJoystickY,
    _ControllerRightJoystickX,
    _ControllerRightJoystickY,
    _ControllerDPadX,
    _ControllerDPadY,
    _ControllerTriggers,
    _VirtualJoystickX,
    _VirtualJoystickY,
    _GyroscopeX,
    _GyroscopeY,
    _GyroscopeZ,
    _MouseWheel
}
