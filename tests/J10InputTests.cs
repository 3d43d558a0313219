/*
 * Exercises InputManager, SparkleMobileInput and UI_IntParamButton: how key, mouse, axis, touch
 * and virtual-joystick definitions turn raw Input state into named values each frame, how presets
 * swap the definition set, and how tablet mode and pinch flags follow mouse, touches and pads.
 * Boot registers a scene named input whose GAME object carries the manager with the given
 * definitions, the label manager and the mobile input, then loads it and runs two frames so
 * start-up has happened. Reads go through GetInput, GetInputValue and GetInputObject after each
 * Engine.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Receives the function a UI_IntParamButton sends.
public class J10IntReceiver : MonoBehaviour
{
	/// <summary>
	/// Records each received int in arrival order, so tests can check both which calls arrived and
	/// their order.
	/// </summary>
	public List<int> got = new List<int>();

	/// <summary>
	/// SendMessage finds methods by name whatever their access, so a private method still receives
	/// the call.
	/// </summary>
	void take(int value)
	{
		got.Add(value);
	}
}

public class J10InputTests
{
	// A scene of its own with the given inputs: GAME holding the InputManager, the label manager
	// and the mobile input, as 01_gameInit holds them.
	static InputManager Boot(System.Action<GameObject> more, params inputDefinition[] inputs)
	{
		TestHost.Reset();
		InputManager manager = null;
		// The builder runs only when the scene loads, so manager is set inside the closure by
		// LoadScene and the frames that follow, before it is returned.
		Engine.RegisterScene("input", () =>
		{
			GameObject game = new GameObject("GAME");
			manager = game.AddComponent<InputManager>();
			manager._inputs.AddRange(inputs);
			game.AddComponent<MobileLabelManager>();
			game.AddComponent<SparkleMobileInput>();
			// Lets a test add objects before the inputs start, such as a virtualJoystick that the
			// definitions must already reference.
			if (more != null) more(game);
		});
		SceneManager.LoadScene("input");
		Engine.Run(2);
		return manager;
	}

	static inputDefinition Mouse(string name, mouseButtons button, buttonFrequency frequency)
	{
		// Starts from a key definition with KeyCode.None, so only the mouse button can trigger it.
		inputDefinition i = Scenes.Key(name, KeyCode.None, frequency);
		i._buttonType = buttonType._Mouse;
		i._mouseButton = button;
		return i;
	}

	static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		Touch t = new Touch();
		t.fingerId = id;
		t.position = new Vector2(x, y);
		t.phase = phase;
		return t;
	}

	[Fact]
	public void J10_TheGamesKeysBecomeItsNamedValues()
	{
		TestHost.Reset();
		SceneManager.LoadScene("01_gameInit");
		Engine.Run(2);
		InputManager input = InputManager.instance;

		Input.SetKey(KeyCode.D, true);
		Input.SetKey(KeyCode.Space, true);
		Engine.Frame();
		// Space gives Skill2 on the first frame, but after 20 frames with the key still held it
		// reads false, so it fires on the press only; MovementX climbs from a small positive value
		// to 1.
		Assert.True(input.GetInput("Skill2"));
		Assert.True(input.GetInputValue("MovementX") > 0);
		Engine.Run(20);
		Assert.False(input.GetInput("Skill2"));
		Assert.Equal(1f, input.GetInputValue("MovementX"));
		Assert.Equal(0f, input.GetInputValue("MovementY"));

		// Entering a name gives back the UI flags found when editing started.
		InputNotification name = new GameObject("Name").AddComponent<InputNotification>();
		name.uiInput = name.gameObject.AddComponent<UIInput>();
		name.OnClick();
		name.SendMessage("onStringEntered", "Nemo");
		Assert.True(UICamera.eventHandler.useMouse);
		TestHost.AssertClean();
	}

	[Fact]
	public void KeysAndMouseReadOnDownOnUpAndHeld()
	{
		inputDefinition held = Scenes.Key("KeyHeld", KeyCode.A, buttonFrequency._Frame);
		held.secondaryKeyCode = KeyCode.B;
		InputManager input = Boot(null, Scenes.Key("KeyDown", KeyCode.A, buttonFrequency._OnDown), Scenes.Key("KeyUp", KeyCode.A, buttonFrequency._OnUp), held,
			Mouse("LmbDown", mouseButtons.LMB, buttonFrequency._OnDown), Mouse("RmbUp", mouseButtons.RMB, buttonFrequency._OnUp), Mouse("MmbHeld", mouseButtons.MMB, buttonFrequency._Frame));
		string[] names = { "KeyDown", "KeyUp", "KeyHeld", "LmbDown", "RmbUp", "MmbHeld" };
		// Packs the six inputs into one string, one digit each in names order: "101101" means
		// KeyDown, KeyHeld, LmbDown and MmbHeld are on.
		System.Func<string> read = () =>
		{
			string s = "";
			foreach (string n in names) s += input.GetInput(n) ? "1" : "0";
			return s;
		};

		Input.SetKey(KeyCode.A, true);
		for (int b = 0; b < 3; b++) Input.SetMouseButton(b, true);
		Engine.Frame();
		// On the first frame with everything down, the on-down and held inputs fire and the on-up
		// ones do not.
		Assert.Equal("101101", read());
		Engine.Frame();
		// On the next frame with everything still down, only the held inputs stay on.
		Assert.Equal("001001", read());
		Input.SetKey(KeyCode.A, false);
		for (int b = 0; b < 3; b++) Input.SetMouseButton(b, false);
		Engine.Frame();
		// On the release frame only the on-up inputs fire, and a frame later all are off.
		Assert.Equal("010010", read());
		Engine.Frame();
		Assert.Equal("000000", read());

		// The secondary key counts as the primary one.
		Input.SetKey(KeyCode.B, true);
		Engine.Frame();
		// B alone sets only KeyHeld, because KeyDown and KeyUp have A and no secondary key.
		Assert.Equal("001000", read());
		TestHost.AssertClean();
	}

	[Fact]
	public void DeadZoneZeroesSmallValuesAndFlippedAxisNegatesTheRead()
	{
		// An axis with a dead zone of 0.2 whose read is flipped.
		inputDefinition stick = Scenes.Axis("LX", axisType._ControllerLeftJoystickX, 0.2f);
		stick.flippedAxis = true;
		InputManager input = Boot(null, stick);

		// Both 0.15 and −0.15 lie inside the 0.2 dead zone, so the stored value is 0 for either
		// sign.
		foreach (float small in new[] { 0.15f, -0.15f })
		{
			Input.SetAxis("ControllerLS_X", small);
			Engine.Frame();
			Assert.Equal(0f, input.GetInputObject("LX")._value);
		}

		Input.SetAxis("ControllerLS_X", -0.25f);
		Engine.Frame();
		// The stored _value keeps the raw −0.25, and GetInputValue negates it for the flipped
		// axis, giving 0.25.
		Assert.Equal(-0.25f, input.GetInputObject("LX")._value);
		Assert.Equal(0.25f, input.GetInputValue("LX"));

		// GetInput takes the stored value, unflipped, and only an exact 1.
		Input.SetAxis("ControllerLS_X", 1f);
		Engine.Frame();
		Assert.Equal(-1f, input.GetInputValue("LX"));
		Assert.True(input.GetInput("LX"));
		Input.SetAxis("ControllerLS_X", 0.9f);
		Engine.Frame();
		Assert.False(input.GetInput("LX"));

		// An unknown name gives 0, false and null rather than an exception.
		Assert.Equal(0f, input.GetInputValue("Nothing"));
		Assert.False(input.GetInput("Nothing"));
		Assert.Null(input.GetInputObject("Nothing"));
	}

	[Fact]
	public void KeyAxisRampsToFullAndEasesBackToZero()
	{
		inputDefinition keys = Scenes.Axis("Steer", axisType._Key, 0.05f);
		keys.primaryKeyCode = KeyCode.RightArrow;
		keys.secondaryKeyCode = KeyCode.LeftArrow;
		InputManager input = Boot(null, keys);

		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Frame();
		// One frame of the held key gives 0.06, and sixteen more reach exactly 1.
		Assert.Equal(0.06f, input.GetInputValue("Steer"), 4);
		Engine.Run(16);
		Assert.Equal(1f, input.GetInputValue("Steer"));
		// Both held: the primary key wins.
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Frame();
		Assert.Equal(1f, input.GetInputValue("Steer"));

		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.LeftArrow, false);
		// After release the value drops to 0.8, stays above 0.05 for twelve more frames, then is
		// exactly 0 on the frame after.
		Engine.Frame();
		Assert.Equal(0.8f, input.GetInputValue("Steer"), 4);
		Engine.Run(12);
		Assert.True(input.GetInputValue("Steer") > 0.05f);
		Engine.Frame();
		Assert.Equal(0f, input.GetInputValue("Steer"));

		// The secondary key drives the axis the other way, down to −1.
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Run(20);
		Assert.Equal(-1f, input.GetInputValue("Steer"));
	}

	[Fact]
	public void TouchButtonLatchesOnItsFingerAndShowsItsTexture()
	{
		Texture2D normal = new Texture2D();
		Texture2D hover = new Texture2D();
		inputDefinition button = new inputDefinition();
		button._inputName = "TouchA";
		button._inputType = inputType._Button;
		button._buttonType = buttonType._Touch;
		button.touchRect = new Rect(100, 100, 200, 200);
		button.touchTexture = normal;
		button.touchTextureActive = hover;
		InputManager input = Boot(null, button);

		GameObject gui = GameObject.Find("TouchA_guiObject");
		GUITexture texture = gui.GetComponent<GUITexture>();
		// The touch button's GUI object is created under the manager's transform.
		Assert.Same(input.transform, gui.transform.parent);
		// The rect has a top-left origin, the inset a bottom-left one.
		Assert.Equal(new Rect(100, 780, 200, 200), texture.pixelInset);

		// Touch positions have a bottom-left origin: (150, 930) is inside the rect.
		Input.SetTouches(Finger(3, 150, 930, TouchPhase.Began));
		Engine.Frame();
		Assert.True(input.GetInput("TouchA"));
		Assert.Same(hover, texture.texture);
		Engine.Frame();
		Assert.True(input.GetInput("TouchA"));

		// Slid out, and a second finger elsewhere: still held by finger 3.
		Input.SetTouches(Finger(3, 900, 100, TouchPhase.Moved), Finger(4, 1000, 500, TouchPhase.Began));
		Engine.Frame();
		Assert.True(input.GetInput("TouchA"));

		// Once finger 3 is gone the button releases and its normal texture comes back.
		Input.SetTouches(Finger(4, 1000, 500, TouchPhase.Stationary));
		Engine.Frame();
		Assert.False(input.GetInput("TouchA"));
		Assert.Same(normal, texture.texture);

		// A finger that begins outside and slides in does not press it.
		Input.SetTouches(Finger(5, 1000, 500, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(Finger(5, 150, 930, TouchPhase.Moved));
		Engine.Frame();
		Assert.False(input.GetInput("TouchA"));
		TestHost.AssertClean();
	}

	[Fact]
	public void ATouchPressCountsWithAnotherFingerElsewhere()
	{
		// An on-down touch button, pressed in the same frame that another finger begins outside
		// its rect.
		inputDefinition button = Scenes.Key("TouchA", KeyCode.None, buttonFrequency._OnDown);
		button._buttonType = buttonType._Touch;
		button.touchRect = new Rect(100, 100, 200, 200);
		InputManager input = Boot(null, button);

		Input.SetTouches(Finger(1, 150, 930, TouchPhase.Began), Finger(2, 1000, 500, TouchPhase.Began));
		Engine.Frame();
		Assert.True(input.GetInput("TouchA"));
		TestHost.AssertClean();
	}

	[Fact]
	public void VirtualJoystickGivesTheTouchOffsetFromItsCentre()
	{
		Texture2D bg = new Texture2D();
		Texture2D knob = new Texture2D();
		Texture2D knobActive = new Texture2D();
		virtualJoystick stick = null;
		// Both axes use a dead zone of 0, so even small offsets come through.
		inputDefinition x = Scenes.Axis("JoyX", axisType._VirtualJoystickX, 0f);
		inputDefinition y = Scenes.Axis("JoyY", axisType._VirtualJoystickY, 0f);
		foreach (inputDefinition i in new[] { x, y })
		{
			i._virtualJoystickType = virtualJoystickType._Joystick;
			i.touchRect = new Rect(0, 0, 200, 200);
			i.joystickBGTexture = bg;
			i.joystickKnobTexture_normal = knob;
			i.joystickKnobTexture_active = knobActive;
		}
		InputManager input = Boot(game =>
		{
			stick = new GameObject("Joystick").AddComponent<virtualJoystick>();
			x.virtualJoystickScript = stick;
			y.virtualJoystickScript = stick;
		}, x, y);
		// The definitions' textures are copied onto the joystick script at start-up.
		Assert.Same(bg, stick.joyBG);
		Assert.Same(knobActive, stick.joyStick_active);

		// The values fit an offset from (100, 100) divided by the half size of 100: (150 − 100) /
		// 100 = 0.5 and (50 − 100) / 100 = −0.5.
		Input.SetTouches(Finger(1, 150, 50, TouchPhase.Began));
		Engine.Run(2);
		Assert.Equal(0.5f, input.GetInputValue("JoyX"), 4);
		Assert.Equal(-0.5f, input.GetInputValue("JoyY"), 4);

		// Kept on its finger out of the rect, clamped to 1.
		Input.SetTouches(Finger(1, 900, 50, TouchPhase.Moved));
		Engine.Run(2);
		Assert.Equal(1f, input.GetInputValue("JoyX"));

		// With no touches left, both axes return to 0.
		Input.SetTouches();
		Engine.Run(2);
		Assert.Equal(0f, input.GetInputValue("JoyX"));
		Assert.Equal(0f, input.GetInputValue("JoyY"));
		TestHost.AssertClean();
	}

	[Fact]
	public void DefaultPresetsSwitchTheSetAndAnUnknownNameKeepsIt()
	{
		InputManager input = Boot(null, Scenes.Key("Fire", KeyCode.Return, buttonFrequency._Frame));
		inputPreset pad = new inputPreset();
		pad.presetName = "pad";
		pad._savedInputs.Add(Scenes.PadButton("Fire", controllerKey.A));
		inputPreset touch = new inputPreset();
		touch.presetName = "touch";
		inputDefinition button = Scenes.Key("TouchA", KeyCode.None, buttonFrequency._Frame);
		button._buttonType = buttonType._Touch;
		touch._savedInputs.Add(button);
		// The presets are added in the order touch, then pad, and later picked by presetName.
		input._presets.Add(touch);
		input._presets.Add(pad);

		// Loading the touch preset creates its button's GUI object, and switching to pad removes
		// it again.
		input.LoadDefaultPreset("touch");
		Engine.Frame();
		Assert.NotNull(GameObject.Find("TouchA_guiObject"));

		input.LoadDefaultPreset("pad");
		Engine.Frame();
		Assert.Null(GameObject.Find("TouchA_guiObject"));
		// "none" matches no preset, so the pad set stays loaded, and Fire is the very definition
		// object held in the pad preset.
		input.LoadDefaultPreset("none");
		Input.SetKey(KeyCode.Return, true);
		Input.SetKey(KeyCode.JoystickButton1, true);
		Engine.Frame();
		Assert.True(input.GetInput("Fire"));
		Assert.Same(pad._savedInputs[0], input.GetInputObject("Fire"));
		TestHost.AssertClean();
	}

	[Fact]
	public void AnInputReplacedAtRuntimeIsTheOneRead()
	{
		InputManager input = Boot(null, Scenes.Key("Fire", KeyCode.Space, buttonFrequency._Frame));
		// The replacement is looked up by name, so after it F triggers Fire.
		input.UpdateRuntimeInput("Fire", Scenes.Key("Fire", KeyCode.F, buttonFrequency._Frame));
		Input.SetKey(KeyCode.F, true);
		Engine.Frame();
		Assert.True(input.GetInput("Fire"));
		TestHost.AssertClean();
	}

	[Fact]
	public void RuntimePresetIsSavedAndLoadedBack()
	{
		inputDefinition fire = Scenes.Key("Fire", KeyCode.Space, buttonFrequency._OnDown);
		fire.secondaryKeyCode = KeyCode.F;
		inputDefinition joy = Scenes.Axis("JoyX", axisType._VirtualJoystickX, 0f);
		joy._virtualJoystickType = virtualJoystickType._Joystick;
		joy.touchRect = new Rect(0, 0, 200, 200);
		joy.joystickKnobTexture_normal = new Texture2D();
		InputManager input = Boot(game => joy.virtualJoystickScript = new GameObject("Joystick").AddComponent<virtualJoystick>(),
			fire, Scenes.Axis("LX", axisType._ControllerLeftJoystickX, 0.3f), joy);
		inputPreset other = new inputPreset();
		other.presetName = "other";
		other._savedInputs.Add(Scenes.Key("Jump", KeyCode.J, buttonFrequency._Frame));
		input._presets.Add(other);

		// The current inputs are written to PlayerPrefs under the given name.
		input.SaveRuntimePreset("myInputs");
		Assert.True(PlayerPrefs.HasKey("myInputs"));
		input.LoadDefaultPreset("other");
		// An unknown runtime preset name leaves the "other" preset's Jump in place.
		input.LoadRuntimePreset("unknown");
		Assert.NotNull(input.GetInputObject("Jump"));

		// Loading myInputs restores the saved set instead, with its frequency, dead zone and
		// joystick knob texture, and drops Jump.
		input.LoadRuntimePreset("myInputs");
		Assert.Null(input.GetInputObject("Jump"));
		Assert.Equal(buttonFrequency._OnDown, input.GetInputObject("Fire")._buttonFrequency);
		Assert.Equal(0.3f, input.GetInputObject("LX").deadZone);
		Assert.Same(joy.joystickKnobTexture_normal, input.GetInputObject("JoyX").joystickKnobTexture_normal);
		Input.SetKey(KeyCode.F, true);
		Input.SetTouches(Finger(1, 150, 50, TouchPhase.Began));
		Engine.Frame();
		// The restored secondary key still triggers Fire, and the joystick reads 0.5 one frame
		// later.
		Assert.True(input.GetInput("Fire"));
		Engine.Frame();
		Assert.Equal(0.5f, input.GetInputValue("JoyX"), 4);
		TestHost.AssertClean();
	}

	[Fact]
	public void ClickSwitchesToTabletModeAndAPadPressBack()
	{
		UI_IntParamButton button = null;
		InputManager input = Boot(game =>
		{
			GameObject go = new GameObject("Button");
			button = go.AddComponent<UI_IntParamButton>();
			button.target = go;
			button.sprite = go.AddComponent<UISprite>();
			button.rollSprite = new Vector2(120, 40);
		}, Scenes.PadButton("PadA", controllerKey.A), Scenes.Axis("LX", axisType._ControllerLeftJoystickX, 0f));
		UICamera.selectedObject = button.gameObject;

		Input.SetMouseButton(0, true);
		Engine.Frame();
		// A mouse press turns tablet mode on, clears the UI selection and sets the button sprite's
		// width to rollSprite.x, 120.
		Assert.True(SparkleMobileInput.tabletModeEnable);
		Assert.Null(UICamera.selectedObject);
		Assert.Equal(120, button.sprite.width);

		// Stick drift up to 0.2 keeps tablet mode.
		Input.SetAxis("ControllerLS_X", 0.2f);
		Engine.Frame();
		Assert.True(SparkleMobileInput.tabletModeEnable);

		// A pad button press leaves tablet mode, and the same press reads as PadA.
		Input.SetKey(KeyCode.JoystickButton1, true);
		Engine.Frame();
		Assert.False(SparkleMobileInput.tabletModeEnable);
		Assert.True(input.GetInput("PadA"));
		TestHost.AssertClean();
	}

	[Fact]
	public void TwoFingersPinchInAndOut()
	{
		Boot(null);
		SparkleMobileInput mobile = SparkleMobileInput.instance;

		// Two fingers begin 200 pixels apart; nothing is flagged on the first frame.
		Input.SetTouches(Finger(0, 100, 100, TouchPhase.Began), Finger(1, 300, 100, TouchPhase.Began));
		Engine.Frame();
		Assert.False(mobile.pinchIn || mobile.pinchOut || mobile.fingerMove);

		// The spread grows from 200 to 400, so this counts as a pinch out.
		Input.SetTouches(Finger(0, 0, 100, TouchPhase.Moved), Finger(1, 400, 100, TouchPhase.Moved));
		Engine.Frame();
		Assert.True(mobile.pinchOut);
		Assert.False(mobile.pinchIn);

		// Within 100 pixels of the start spread the flags stay.
		Input.SetTouches(Finger(0, 50, 100, TouchPhase.Moved), Finger(1, 300, 100, TouchPhase.Moved));
		Engine.Frame();
		Assert.True(mobile.pinchOut);

		// A spread of 80 is 120 below the starting 200, which turns the pinch to inward.
		Input.SetTouches(Finger(0, 160, 100, TouchPhase.Moved), Finger(1, 240, 100, TouchPhase.Moved));
		Engine.Frame();
		Assert.True(mobile.pinchIn);
		Assert.False(mobile.pinchOut);

		// With one finger left, fingerMove replaces the pinch flags and touchInputPosition follows
		// that finger.
		Input.SetTouches(Finger(0, 160, 100, TouchPhase.Moved));
		Engine.Frame();
		Assert.True(mobile.fingerMove);
		Assert.False(mobile.pinchIn);
		Assert.Equal(new Vector2(160, 100), mobile.touchInputPosition);

		Input.SetTouches();
		Engine.Frame();
		Assert.False(mobile.fingerMove);
		TestHost.AssertClean();
	}

	[Fact]
	public void IntParamButtonSendsItsFunctionWithItsIntOnItsTrigger()
	{
		J10IntReceiver receiver = null;
		J10IntReceiver child = null;
		UI_IntParamButton click = null;
		UI_IntParamButton release = null;
		Boot(game =>
		{
			GameObject target = new GameObject("Receiver");
			receiver = target.AddComponent<J10IntReceiver>();
			GameObject sub = new GameObject("Child");
			sub.transform.parent = target.transform;
			child = sub.AddComponent<J10IntReceiver>();

			click = new GameObject("Click").AddComponent<UI_IntParamButton>();
			click.target = target;
			click.functionName = "take";
			click.intParam = 7;

			release = new GameObject("Release").AddComponent<UI_IntParamButton>();
			release.target = target;
			release.functionName = "take";
			release.intParam = 3;
			release.trigger = UI_IntParamButton.Trigger.OnRelease;
			release.includeChildren = true;
		});

		// On the click trigger the button fires on OnClick and ignores OnPress; with
		// includeChildren off, the child gets nothing.
		click.gameObject.SendMessage("OnClick");
		click.gameObject.SendMessage("OnPress", false);
		Assert.Equal(new[] { 7 }, receiver.got);
		Assert.Empty(child.got);

		// On the release trigger, OnClick and a press are ignored; the release sends 3 to both the
		// target and its child.
		release.gameObject.SendMessage("OnClick");
		release.gameObject.SendMessage("OnPress", true);
		release.gameObject.SendMessage("OnPress", false);
		Assert.Equal(new[] { 7, 3 }, receiver.got);
		Assert.Equal(new[] { 3 }, child.got);

		// In tablet mode a release never fires.
		SparkleMobileInput.tabletModeEnable = true;
		release.gameObject.SendMessage("OnPress", false);
		Assert.Equal(new[] { 3 }, child.got);
		TestHost.AssertClean();
	}
}
