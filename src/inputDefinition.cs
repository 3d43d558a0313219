using UnityEngine;

/// <summary>
/// One named input read by InputManager each frame; _value holds the last read.
/// </summary>
[System.Serializable]
public class inputDefinition
{
	public string _inputName;
	public inputType _inputType;
	public buttonType _buttonType;
	public axisType _axisType;
	public buttonFrequency _buttonFrequency;
	
	//keyboard
	public KeyCode primaryKeyCode;
	public KeyCode secondaryKeyCode;
	
	//controller and mouse
	public controllerKey _controllerKey;
	public mouseButtons _mouseButton;
	
	//touch
	public touchType _touchType;
	public Rect touchRect;
	public Rect touchRegion;
	public bool contraintProportions;
	public Texture2D touchTexture;
	public Texture2D touchTextureActive;
	public int touchID = -1;
	
	//virtual joystick
	public virtualJoystickType _virtualJoystickType;
	public virtualJoystick virtualJoystickScript;
	public Texture2D joystickBGTexture;
	public Texture2D joystickKnobTexture_normal;
	public Texture2D joystickKnobTexture_active;
	
	//axis
	public float deadZone;
	public bool flippedAxis;
	
	public float _value;
}
