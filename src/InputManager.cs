/*
 * Turns keyboard, mouse, controller, touch and accelerometer readings into one float per named
 * input each frame, so game code can poll inputs by name. Awake indexes the inspector-edited
 * _inputs list by _inputName. Start, and RestartInputs after a preset or single input is swapped,
 * builds touch-button child objects and sets up virtual joysticks from screen-relative regions.
 * Update then writes each inputDefinition's _value: buttons become 0 or 1, while axes take raw or
 * ramped readings and then pass through a dead zone. GetInput, GetInputValue and GetInputObject
 * read those stored values, and the static SparkleMobileInput.tabletModeEnable flag is switched on
 * by a mouse press and off by strong controller input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;

[System.Serializable]
public class InputManager:MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start rather than Awake, so another script reading it before this component's
	/// Start has run does not get this manager from it.
	/// </summary>
	public static InputManager instance;
	
	public Texture2D regionTex;
	public bool inspectorLook = false;

	private bool IsUsingRemote;

	private float __axisX;

	//inputs can be accessed during runtime and saved for next session
	//to create new element use copy/paste command from other element
	public List<inputDefinition> _inputs = new List<inputDefinition> ();
	
	//there are some default prefabs that you can add to the game
	//if there is no Keyboard/Mouse or Gamepad (demo)
	public List<inputPreset> _presets = new List<inputPreset> ();
	//end of declarations

	private Dictionary<string, inputDefinition> _inputsDict = new Dictionary<string, inputDefinition>();
	
	/// <summary>
	/// Read once in Start; changing it later has no effect on the current object.
	/// </summary>
	public bool dontDestroyOnLoad = true;
	public bool debugInfo = true;
	
	/// <summary>
	/// Prepended to the four stick axis names in Update. While empty, the plain names such as
	/// "ControllerLS_X" are used. The trigger, mouse and wheel axes never use the prefix.
	/// </summary>
	private string platformPrefix = string.Empty;
	
	//Controller Buttons
	//this variables allow you to remap the controller buttons to fit
	//your game requirements
	private KeyCode controllerA = KeyCode.JoystickButton1;
	/// <summary>
	/// Update compares each controller-button input's _controllerKey with these KeyCodes through
	/// Input.GetKeyDown, GetKeyUp or GetKey, so changing one field remaps every input bound to that
	/// button.
	/// </summary>
	private KeyCode controllerB = KeyCode.JoystickButton0;
	private KeyCode controllerX = KeyCode.JoystickButton3;
	private KeyCode controllerY = KeyCode.JoystickButton2;
	private KeyCode controllerLB = KeyCode.JoystickButton10;
	private KeyCode controllerRB = KeyCode.JoystickButton11;
	private KeyCode controllerLS = KeyCode.JoystickButton8;
	private KeyCode controllerRS = KeyCode.JoystickButton9;
	private KeyCode controllerSelect = KeyCode.JoystickButton6;
	private KeyCode controllerStart = KeyCode.JoystickButton7;
	private KeyCode controllerRight = KeyCode.JoystickButton13;
	private KeyCode controllerLeft = KeyCode.JoystickButton14;
	private KeyCode controllerUp = KeyCode.JoystickButton15;
	private KeyCode controllerDown = KeyCode.JoystickButton12;
	//end of Controller Buttons *********

	public KeyCode GetControllerA
	{
		// Returns the KeyCode Update tests for controllerKey.A; GetControllerB below does the same
		// for B. Neither has a setter.
		get { return controllerA; }
	}

	public KeyCode GetControllerB
    {
		get {return controllerB;}
    }
	
	void Awake () 
	{
		// Indexes every inspector entry by name so the Get methods can look entries up.
		// Dictionary.Add throws on a duplicate _inputName, which stops Awake with the index only
		// partly built.
		ChangeControllButtons(true);

		foreach(inputDefinition i in _inputs)
		{
			_inputsDict.Add(i._inputName, i);
		}
	}

	private void ChangeControllButtons(bool isUsingRemote)
	{
	}

	/// <summary>
	/// Coroutine that loops until stopped or until its object is destroyed, polling joystick names
	/// every half second.
	/// </summary>
	private IEnumerator CheckControllerLoop()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			string[] controllers = Input.GetJoystickNames();
			bool otherJoystickPluged = false;
			for (int i = 0; i < controllers.Length; i++)
			{
				// Any entry whose text lacks "Remote", including an empty entry, counts as another
				// joystick.
				if (!controllers[i].Contains("Remote"))
				{
					otherJoystickPluged = true;
				}
			}
			// Passes false once another joystick appears while IsUsingRemote holds, and passes
			// true when no such joystick is present and IsUsingRemote is false.
			if (IsUsingRemote && otherJoystickPluged)
			{
				ChangeControllButtons(false);
			}
			else if (!otherJoystickPluged && !IsUsingRemote)
			{
				ChangeControllButtons(true);
			}
		}
	}
	
	void Start () 
	{
		instance = this;

		if(dontDestroyOnLoad)
		{
			// Keeps the manager across scene loads, together with the children that Start creates
			// under it.
			DontDestroyOnLoad(this);
		}
		
		foreach(inputDefinition i in _inputs)
		{
			if(i._inputType == inputType._Button && i._buttonType == buttonType._Touch)
			{
				// Each touch button gets a child named after its input. RestartInputs later
				// destroys children by comparing names, so these objects must stay under this
				// transform.
				GameObject guiButtonObject = new GameObject(i._inputName + "_guiObject");
				guiButtonObject.transform.parent = this.transform;
				guiButtonObject.transform.localPosition = Vector3.zero;
				// Zero scale makes the GUITexture's on-screen size come from pixelInset alone.
				guiButtonObject.transform.localScale = Vector3.zero;
				GUITexture gTexture = guiButtonObject.AddComponent<GUITexture>();
				
	 			Rect normRect = new Rect(0f,0f,0f,0f);
	
				if(i._touchType == touchType._Region)
				{
					// Position scales region.x and region.y by the screen size, and the next two
					// lines scale the size. On a 1920x1080 screen, a region of width 0.2 and
					// height 0.1 gives a 384x108 rect.
					normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height * i.touchRegion.y - i.touchRegion.height * .5f, i.touchRegion.width, i.touchRegion.height);
					normRect.width = Screen.width * i.touchRegion.width;
					normRect.height = Screen.height * i.touchRegion.height;
					
					if(i.contraintProportions == true)
					{
						// Makes the rect square using the scaled width, so the 384x108 example
						// becomes 384x384.
						normRect.height = normRect.width;
					}
					
					i.touchRect = normRect;
				}
				
				// For non-region touch types, the touchRect already stored on the definition is
				// used unchanged.
				normRect = i.touchRect;
				// touchRect keeps y measured from the top, because Update flips touch positions
				// the same way before calling Contains. pixelInset measures y from the bottom, so
				// the rect is mirrored here. Example: with a 1080 height, y 100 and height 108,
				// the inset y becomes 872.
				normRect.y = Screen.height - normRect.y - normRect.height;
	
				gTexture.texture = i.touchTexture;
				gTexture.pixelInset = normRect;
				
				if(i.touchTexture != null)
				{
					// The button script is added only when a normal texture exists. Its key ties
					// it back to this input's name.
					fI_TouchButton touchButtonScript = guiButtonObject.AddComponent<fI_TouchButton>();
					touchButtonScript.normalTexture = i.touchTexture;
					touchButtonScript.hoverTexture = i.touchTextureActive;
					touchButtonScript.key = i._inputName;
				}
			}
			else if((i._inputType == inputType._Axis && i._axisType == axisType._VirtualJoystickX) || (i._inputType == inputType._Axis && i._axisType == axisType._VirtualJoystickY))
			{
				if(i._virtualJoystickType != virtualJoystickType._None)
				{
					// Only axis entries for a virtual joystick whose type is not _None reach here.
					// virtualJoystickScript is dereferenced below, so it must be assigned on such
					// entries.
					Rect normRect = new Rect(0f,0f,0f,0f);
					
					if(i._touchType == touchType._Region)
					{
						if(i._virtualJoystickType == virtualJoystickType._Joystick)
						{
							// For the joystick variant, y is measured from the bottom of the
							// screen, Screen.height minus the scaled y. The touchpad variant below
							// keeps the top-based value.
							normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height - (Screen.height  * i.touchRegion.y - i.touchRegion.height * .5f), i.touchRegion.width, i.touchRegion.height);                            
						}
						else if(i._virtualJoystickType == virtualJoystickType._TouchPad)
						{
							normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height * i.touchRegion.y - i.touchRegion.height * .5f, i.touchRegion.width, i.touchRegion.height);
						}
						normRect.width = Screen.width * i.touchRegion.width;
						normRect.height = Screen.height * i.touchRegion.height;
						
						if(i.contraintProportions == true)
						{
							normRect.height = normRect.width;
						}
						
						i.touchRect = normRect;
					}
					
					// Tells initialize which of the two layouts to use. The textures below replace
					// the script's own only when the definition supplies them.
					bool touchPadJoystickType = false;
					
					if(i._virtualJoystickType == virtualJoystickType._TouchPad)
					{
						touchPadJoystickType = true;
						
						if(i.joystickBGTexture != null)
						{
							i.virtualJoystickScript.touchPadBG = i.joystickBGTexture;
						}
					}
					else
					{
						if(i.joystickBGTexture != null)
						{
							i.virtualJoystickScript.joyBG = i.joystickBGTexture;
						}
						
						if(i.joystickKnobTexture_normal != null)
						{
							i.virtualJoystickScript.joyStick_normal = i.joystickKnobTexture_normal;
						}
						
						if(i.joystickKnobTexture_active != null)
						{
							i.virtualJoystickScript.joyStick_active = i.joystickKnobTexture_active;
						}
					}
					
					// Update later reads this script's position for the _VirtualJoystickX and
					// _VirtualJoystickY axes.
					i.virtualJoystickScript.initialize(i.touchRect, touchPadJoystickType);
				}
			}
		}
    }

	void Update () 
	{
		if(!SparkleMobileInput.tabletModeEnable)
		{
			// A left mouse press while tablet mode is off switches it on, refreshes the on-screen
			// buttons and clears the UI selection. ActivatePadControll switches it back off when
			// controller input is strong enough.
			if(Input.GetMouseButtonDown(0))
			{
				SparkleMobileInput.tabletModeEnable = true;
				MobileLabelManager.instance.UpdateButtons();
				UICamera.ClearSelection();
			}
		}
		bool antiControllerConflict = false;

		// Each definition is handled by its inputType and buttonType or axisType. Most branches
		// overwrite _value every frame, so values never carry over except for the ramped key axis
		// and the latched touch button.
		for(int i = 0; i < _inputs.Count; i++)
		{
			inputDefinition inp = _inputs[i];
			
			if(inp._inputType == inputType._Button && inp._buttonType == buttonType._Keyboard)
			{
				if(inp._buttonFrequency == buttonFrequency._OnDown)
				{
					// Primary and secondary keys are alternatives: either one sets the button to 1
					// for this frame.
					if(Input.GetKeyDown(inp.primaryKeyCode) || Input.GetKeyDown(inp.secondaryKeyCode))
					{
						inp._value = 1.0f;
														
					}
					else
					{
						inp._value = 0.0f;
					}
				}
				else if(inp._buttonFrequency == buttonFrequency._OnUp)
				{
					if(Input.GetKeyUp(inp.primaryKeyCode) || Input.GetKeyUp(inp.secondaryKeyCode))
					{
						inp._value = 1.0f;
					}
					else
					{
						inp._value = 0.0f;
					}
				}
				else
				{
					if(Input.GetKey(inp.primaryKeyCode) || Input.GetKey(inp.secondaryKeyCode))
					{
						inp._value = 1.0f;
					}
					else
					{
						inp._value = 0.0f;
					}
				}
			}
			else if(inp._inputType == inputType._Button && inp._buttonType == buttonType._Controller)
			{
				if(antiControllerConflict == false)
				{
					if(inp._buttonFrequency == buttonFrequency._OnDown)
					{
						// Only the branch matching this entry's _controllerKey can fire. An entry
						// bound to a key not listed here stays at 0.
						if(inp._controllerKey == controllerKey.A && Input.GetKeyDown(controllerA))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.B && Input.GetKeyDown(controllerB))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.LB && Input.GetKeyDown(controllerLB))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.LS && Input.GetKeyDown(controllerLS))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.RB && Input.GetKeyDown(controllerRB))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.RS && Input.GetKeyDown(controllerRS))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Select && Input.GetKeyDown(controllerSelect))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Start && Input.GetKeyDown(controllerStart))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.X && Input.GetKeyDown(controllerX))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Y && Input.GetKeyDown(controllerY))
						{
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
						
						// Any pressed controller button reports 1, which passes the 0.2 threshold
						// and leaves tablet mode.
						ActivatePadControll(inp._value);
					}
					else if(inp._buttonFrequency == buttonFrequency._OnUp)
					{
						if(inp._controllerKey == controllerKey.A && Input.GetKeyUp(controllerA))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.B && Input.GetKeyUp(controllerB))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.LB && Input.GetKeyUp(controllerLB))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.LS && Input.GetKeyUp(controllerLS))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.RB && Input.GetKeyUp(controllerRB))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.RS && Input.GetKeyUp(controllerRS))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Select && Input.GetKeyUp(controllerSelect))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Start && Input.GetKeyUp(controllerStart))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.X && Input.GetKeyUp(controllerX))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Y && Input.GetKeyUp(controllerY))
						{
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
						
						ActivatePadControll(inp._value);
					}
					else
					{
						if(inp._controllerKey == controllerKey.A && Input.GetKey(controllerA))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.B && Input.GetKey(controllerB))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.LB && Input.GetKey(controllerLB))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.LS && Input.GetKey(controllerLS))
						{
							inp._value = 1.0f;
							
						}
						else if(inp._controllerKey == controllerKey.RB && Input.GetKey(controllerRB))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.RS && Input.GetKey(controllerRS))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Select && Input.GetKey(controllerSelect))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Start && Input.GetKey(controllerStart))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.X && Input.GetKey(controllerX))
						{
							inp._value = 1.0f;
						}
						else if(inp._controllerKey == controllerKey.Y && Input.GetKey(controllerY))
						{
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
						
						ActivatePadControll(inp._value);
					}
				}
				
			}
			else if(inp._inputType == inputType._Button && inp._buttonType == buttonType._Mouse)
			{
				// Starts at 0 so an entry whose _mouseButton matches none of the cases below reads
				// as released.
				inp._value = 0.0f;

				if(inp._buttonFrequency == buttonFrequency._OnDown)
				{
					if(inp._mouseButton == mouseButtons.LMB)
					{
						// Mouse buttons map to Unity indices 0 for LMB, 1 for RMB and 2 for MMB.
						if(Input.GetMouseButtonDown(0))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButtonDown(2))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButtonDown(1))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
				}
				else if(inp._buttonFrequency == buttonFrequency._OnUp)
				{
					if(inp._mouseButton == mouseButtons.LMB)
					{
						if(Input.GetMouseButtonUp(0))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButtonUp(2))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButtonUp(1))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
				}
				else
				{
					if(inp._mouseButton == mouseButtons.LMB)
					{
						if(Input.GetMouseButtonDown(0))
						{ 
							inp._value = 1.0f;
							// On the press frame only, a held left-button entry also asks
							// SparkleMobileInput to click. Following frames report 1 without
							// clicking again.
							if(SparkleMobileInput.instance)
							{
								SparkleMobileInput.instance.TryClickButton();
							}
						}
						else if(Input.GetMouseButton(0))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButton(2))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
					else if(inp._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButton(1))
						{ 
							inp._value = 1.0f;
						}
						else
						{
							inp._value = 0.0f;
						}
					}
				}
				
				
			}
			else if(inp._inputType == inputType._Button && inp._buttonType == buttonType._Touch)
			{
				// With no touches at all, the else branch resets both the value and the latched
				// finger.
				if(Input.touchCount > 0)
				{
					// For OnDown and OnUp the first touch resets _value and any touch on the rect
					// sets it.
					for(int j = 0; j < Input.touches.Length; j++)
					{
						Touch currTouch = Input.touches[j];
						
						if(inp._buttonFrequency == buttonFrequency._OnDown)
						{
							Vector2 touchPos = currTouch.position;
							
							touchPos.y = Screen.height - touchPos.y;
							
							if(inp.touchRect.Contains(touchPos) && currTouch.phase == TouchPhase.Began)
							{
								inp._value = 1.0f;
							}
							else if(j == 0)
							{
								inp._value = 0.0f;
							}
						}
						else if(inp._buttonFrequency == buttonFrequency._OnUp)
						{
							Vector2 touchPos = currTouch.position;
							
							touchPos.y = Screen.height - touchPos.y;
							
							if(inp.touchRect.Contains(touchPos) && currTouch.phase == TouchPhase.Ended)
							{
								inp._value = 1.0f;
							}
							else if(j == 0)
							{
								inp._value = 0.0f;
							}
						}
						else if(inp._buttonFrequency == buttonFrequency._Frame)
						{
							Vector2 touchPos = currTouch.position;
							touchPos.y = Screen.height - touchPos.y;
							
							// The held mode latches on the finger that began inside the rect. The
							// value stays 1 while that finger is down, even after it slides out.
							if(inp.touchRect.Contains(touchPos) && currTouch.phase == TouchPhase.Began && inp._value == 0.0f)
							{
								// Records the finger that started inside the rect, so the check
								// below can keep the value at 1 while that finger is still among
								// the current touches.
								inp.touchID = currTouch.fingerId;
								
								inp._value = 1.0f;
							}
							else if(inp.touchRect.Contains(touchPos) && inp._value != 0.0f)
							{
								inp._value = 1.0f;
							}
							else if(!inp.touchRect.Contains(touchPos))
							{
								bool foundCurrTouch = false;
								
								for(int k = 0; k < Input.touches.Length; k++)
								{
									Touch touch = Input.touches[k];
									
									if(touch.fingerId == inp.touchID)
									{
										foundCurrTouch = true;
									}
								}
								
								if(foundCurrTouch)
								{
									inp._value = 1.0f;
								}
								else
								{
									inp.touchID = -1;
									
									inp._value = 0.0f;
								}
							}
							else
							{
								// Reached when a touch lies inside the rect but neither begins a
								// press nor continues one, which clears the latch.
								inp.touchID = -1;
								
								inp._value = 0.0f;
							}
						
							Debug.Log(currTouch.fingerId);
						}
					}
				}
				else
				{
					inp.touchID = -1;
					inp._value = 0.0f;
				}
				
			}
			else if(inp._inputType == inputType._Axis)
			{
				if(inp._axisType == axisType._ControllerLeftJoystickX)
				{					
					// Stick axes read Unity input axes whose names must be defined in the
					// project's input settings. The left stick feeds ActivatePadControll, while
					// the right stick does not.
					inp._value = Input.GetAxis(platformPrefix + "ControllerLS_X");

					ActivatePadControll(inp._value);

				}
				else if(inp._axisType == axisType._ControllerLeftJoystickY)
				{
					inp._value = Input.GetAxis(platformPrefix + "ControllerLS_Y");

					ActivatePadControll(inp._value);
				}
				else if(inp._axisType == axisType._ControllerRightJoystickX)
				{
					inp._value = Input.GetAxis(platformPrefix + "ControllerRS_X");
				}
				else if(inp._axisType == axisType._ControllerRightJoystickY)
				{
					inp._value = Input.GetAxis(platformPrefix + "ControllerRS_Y");
				}
				else if(inp._axisType == axisType._ControllerTriggers)
				{
					inp._value = Input.GetAxis("ControllerTriggers");
				}
				else if(inp._axisType == axisType._MouseX)
				{
					inp._value = Input.GetAxis("Mouse_X");
				}
				else if(inp._axisType == axisType._MouseY)
				{
					inp._value = Input.GetAxis("Mouse_Y");
				}
				else if(inp._axisType == axisType._VirtualJoystickX)
				{
					// Virtual joystick axes copy the position kept by the joystick script that
					// Start or RestartInputs initialized.
					inp._value = inp.virtualJoystickScript.position.x;
				}
				else if(inp._axisType == axisType._VirtualJoystickY)
				{
					inp._value = inp.virtualJoystickScript.position.y;
				}
				else if(inp._axisType == axisType._GyroscopeX)
				{

					// The three gyroscope axis types read Input.acceleration components directly.
					inp._value = Input.acceleration.x;
				}
				else if(inp._axisType == axisType._GyroscopeY)
				{
					inp._value = Input.acceleration.y;
				}
				else if(inp._axisType == axisType._GyroscopeZ)
				{
					inp._value = Input.acceleration.z;
				}
				else if(inp._axisType == axisType._Key)
				{
					if(Input.GetKey(inp.primaryKeyCode))
					{
						// The ramp is 3 per second. With a frame time of 0.02 each frame adds
						// 0.06, so full deflection takes about 17 frames. The primary key pushes
						// toward +1 and wins when both keys are held.
						inp._value += (Time.deltaTime * 3.0f);
						
						if(inp._value > 1.0f)
						{
							inp._value = 1.0f;
						}
					}
					else if(Input.GetKey(inp.secondaryKeyCode))
					{
						inp._value -= (Time.deltaTime * 3.0f);
						
						if(inp._value < -1.0f)
						{
							inp._value = -1.0f;
						}
					}
					else
					{
						// With a frame time of 0.02 the lerp factor is 0.2, so 80% of the value
						// remains each frame. The value drops to 0 once it falls inside the dead
						// zone.
						inp._value = Mathf.Lerp(inp._value, 0.0f, Time.deltaTime * 10.0f);
					}
				}
				else if(inp._axisType == axisType._MouseWheel)
				{
					inp._value = Input.GetAxis("Wheel");
				}
				
				// The D-pad checks sit outside the chain above, so they run after it. They report
				// ±1 only on the frame a direction is pressed and 0 otherwise.
				if(inp._axisType == axisType._ControllerDPadY)
				{
					if(Input.GetButtonDown("DPAD_Up"))
					{
						inp._value = 1.0f;
						ActivatePadControll(inp._value);
					}
					else if(Input.GetButtonDown("DPAD_Down"))
					{
						inp._value = -1.0f;
						ActivatePadControll(inp._value);
					}
					else
					{
						inp._value = 0.0f;
					}
				}
				else if(inp._axisType == axisType._ControllerDPadX)
				{
					if(Input.GetButtonDown("DPAD_Left"))
					{
						inp._value = -1.0f;
						ActivatePadControll(inp._value);
					}
					else if(Input.GetButtonDown("DPAD_Right"))
					{
						inp._value = 1.0f;
						ActivatePadControll(inp._value);
					}
					else
					{
						inp._value = 0.0f;
					}
				}
				
				// Applies to every axis type, including the D-pad. With deadZone 0.1, readings of
				// 0.05 or -0.08 become 0, while 0.1 stays because the test is strict.
				if(inp._value < 0.0f)
				{
					if(inp._value > -inp.deadZone)
					{
						inp._value = 0.0f;
					}
				}
				else if(inp._value > 0.0f)
				{
					if(inp._value < inp.deadZone)
					{
						inp._value = 0.0f;
					}
				}
			}
		}
	}
	
	#region getInputsInRuntimeMethods
	//it works lazy...so it always gets the 
	//value from the previous frame
	//if you wanna have better response time
	//refactor the values directly 		
	public inputDefinition GetInputObject(string key)
	{
		inputDefinition tmpInp = null;

		// Returns the live definition, so changing its fields affects what Update reads and writes
		// on later frames. An unknown key gives null.
		if(_inputsDict.TryGetValue(key, out tmpInp))
		{
			return tmpInp;
		}
		
		return null;
	}

	public float GetInputValue(string key)
	{
		inputDefinition tmpInp = null;

		if(_inputsDict.TryGetValue(key, out tmpInp))
		{				
			// flippedAxis only negates the value returned here; the stored _value and GetInput
			// ignore it.
			if(tmpInp.flippedAxis == false)
			{
				return tmpInp._value;
			}
			else
			{
				return -tmpInp._value;
			}			
		}
		
		// An unknown key returns 0, which reads the same as an idle input.
		return 0f;
	}
	
	public bool GetInput(string key)
	{
		inputDefinition tmpInp = null;

		if(_inputsDict.TryGetValue(key, out tmpInp))
		{				
			// Requires exactly 1, so button entries work, but an axis counts only at full
			// deflection. A key axis clamped to 1.0 or a stick at 0.9 shows the difference: the
			// first returns true and the second false.
			if(tmpInp._value == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		return false;
	}
	#endregion

	#region runtimeChangesToInput
	public void UpdateRuntimeInput(string key, inputDefinition input)
	{
		inputDefinition tmpInp = null;

		if(_inputsDict.TryGetValue(key, out tmpInp))
		{
			// The entry is swapped in the dictionary and in _inputs, which Update and
			// RestartInputs iterate.
			_inputsDict.Remove(key);
			// The entry is stored under the key argument, whatever _inputName the new definition
			// carries.
			_inputsDict.Add(key, input);
			// IndexOf finds the old object because every loader fills _inputs and _inputsDict with
			// the same instances.
			_inputs[_inputs.IndexOf(tmpInp)] = input;
		}
		else
		{
			Debug.LogWarning("Can't overwrite inputDefinition: " + key + "; Reason: Can't find key in dictionary;");
		}

		// Runs even when the key was not found, rebuilding the touch objects from the unchanged
		// list.
		RestartInputs();
	}

	public void SaveRuntimePreset(string name)
	{
		Debug.Log("preset in PlayerPrefs 1");

		var preset = new inputPreset();
		// The preset holds the live list, and JsonUtility serializes the current values of its
		// entries.
		preset._savedInputs = _inputs;

		var presetJson = JsonUtility.ToJson(preset);

		// The preset is stored as a JSON string under the given PlayerPrefs key. Saving again with
		// the same name replaces it.
		PlayerPrefs.SetString(name, presetJson);
	}

	public void LoadRuntimePreset(string name)
	{
		Debug.Log("preset in PlayerPrefs 2");

		if(!PlayerPrefs.HasKey(name))
		{
			Debug.Log("Can't load runtime preset: " + name + "; Reason: Can't find PP record with given name;");

			return;
		}

		var presetJson = PlayerPrefs.GetString(name);

		// Replaces the whole input set with the saved one, and RestartInputs then rebuilds the
		// touch objects for it.
		var inputsTmp = JsonUtility.FromJson<inputPreset>(presetJson)._savedInputs;

		_inputsDict.Clear();

		_inputs.Clear();

		foreach(var inp in inputsTmp)
		{
			// Entries are keyed by _inputName. A duplicate name throws here after both
			// collections were cleared, which leaves them partly filled.
			_inputsDict.Add(inp._inputName, inp);

			_inputs.Add(inp);
		}

		RestartInputs();
	}

	public void LoadDefaultPreset(string name)
	{
		var success = false;

		foreach(var prst in _presets)
		{
			// The first preset whose name matches wins; later presets with the same name are never
			// read.
			if(prst.presetName == name)
			{
				success = true;

				_inputs.Clear();

				_inputsDict.Clear();

				foreach(var inpt in prst._savedInputs)
				{
					// The preset's definition objects are shared, not copied, so runtime changes
					// to these inputs also change that preset's entries.
					_inputs.Add(inpt);
				}

				break;
			}
		}

		if(!success)
		{
			Debug.Log("Can't load default preset: " + name + "; Reason: Reason: Can't find key in dictionary;");

			return;
		}

		foreach(var inp in _inputs)
		{
			// Duplicate names in the preset throw here after _inputs was already filled.
			_inputsDict.Add(inp._inputName, inp);
		}

		RestartInputs();
	}

	public void RestartInputs()
	{
		// The result includes the manager's own transform and children of children. Only active
		// objects are returned.
		var components = gameObject.GetComponentsInChildren<Transform>();

		foreach(var t in components)
		{
			// The name check keeps the manager's own object from being destroyed. A child that
			// happens to share its name survives too.
			if(t.name != gameObject.name)
			{
				// Destroy takes effect at the end of the frame, so old and new child objects
				// coexist until then.
				Destroy(t.gameObject);
			}
		}

		// Builds the same objects as Start from the current list, so changes to one layout need
		// the same change in the other.
		foreach(var i in _inputs)
		{
			if(i._inputType == inputType._Button && i._buttonType == buttonType._Touch)
			{
				GameObject guiButtonObject = new GameObject(i._inputName + "_guiObject");
				guiButtonObject.transform.parent = this.transform;
				guiButtonObject.transform.localPosition = Vector3.zero;
				guiButtonObject.transform.localScale = Vector3.zero;
				GUITexture gTexture = guiButtonObject.AddComponent<GUITexture>();
				
				Rect normRect = new Rect(0f,0f,0f,0f);
				
				if(i._touchType == touchType._Region)
				{
					normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height * i.touchRegion.y - i.touchRegion.height * .5f, i.touchRegion.width, i.touchRegion.height);
					normRect.width = Screen.width * i.touchRegion.width;
					normRect.height = Screen.height * i.touchRegion.height;
					
					if(i.contraintProportions == true)
					{
						normRect.height = normRect.width;
					}
					
					i.touchRect = normRect;
				}
				
				normRect = i.touchRect;
				normRect.y = Screen.height - normRect.y - normRect.height;
				
				gTexture.texture = i.touchTexture;
				gTexture.pixelInset = normRect;
				
				if(i.touchTexture != null)
				{
					fI_TouchButton touchButtonScript = guiButtonObject.AddComponent<fI_TouchButton>();
					touchButtonScript.normalTexture = i.touchTexture;
					touchButtonScript.hoverTexture = i.touchTextureActive;
					touchButtonScript.key = i._inputName;
				}
			}
			else if((i._inputType == inputType._Axis && i._axisType == axisType._VirtualJoystickX) || (i._inputType == inputType._Axis && i._axisType == axisType._VirtualJoystickY))
			{
				if(i._virtualJoystickType != virtualJoystickType._None)
				{
					Rect normRect = new Rect(0f,0f,0f,0f);
					
					if(i._touchType == touchType._Region)
					{
						if(i._virtualJoystickType == virtualJoystickType._Joystick)
						{
							normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height - (Screen.height  * i.touchRegion.y - i.touchRegion.height * .5f), i.touchRegion.width, i.touchRegion.height);
						}
						else if(i._virtualJoystickType == virtualJoystickType._TouchPad)
						{
							normRect = new Rect(Screen.width * i.touchRegion.x - i.touchRegion.width * .5f, Screen.height * i.touchRegion.y - i.touchRegion.height * .5f, i.touchRegion.width, i.touchRegion.height);
						}
						normRect.width = Screen.width * i.touchRegion.width;
						normRect.height = Screen.height * i.touchRegion.height;
						
						if(i.contraintProportions == true)
						{
							normRect.height = normRect.width;
						}
						
						i.touchRect = normRect;
					}

					bool touchPadJoystickType = false;
					
					if(i._virtualJoystickType == virtualJoystickType._TouchPad)
					{
						touchPadJoystickType = true;
						
						if(i.joystickBGTexture != null)
						{
							i.virtualJoystickScript.touchPadBG = i.joystickBGTexture;
						}
					}
					else
					{
						if(i.joystickBGTexture != null)
						{
							i.virtualJoystickScript.joyBG = i.joystickBGTexture;
						}
						
						if(i.joystickKnobTexture_normal != null)
						{
							i.virtualJoystickScript.joyStick_normal = i.joystickKnobTexture_normal;
						}
						
						if(i.joystickKnobTexture_active != null)
						{
							i.virtualJoystickScript.joyStick_active = i.joystickKnobTexture_active;
						}
					}
					
					i.virtualJoystickScript.initialize(i.touchRect, touchPadJoystickType);
				}
			}
		}
	}

	#endregion
	
	private void ActivatePadControll(float value)
	{
		// Only a magnitude above 0.2 switches off tablet mode. A stick at 0.15 leaves it on, while
		// a button value of 1 or a stick at -0.3 turns it off and refreshes the on-screen buttons.
		if(SparkleMobileInput.tabletModeEnable && Mathf.Abs(value) > 0.2f)
		{
			SparkleMobileInput.tabletModeEnable = false;
			MobileLabelManager.instance.UpdateButtons();
		}
	}
}
