/*
 * Keeps display, audio, interface and input preferences as a gameSettings object, stored as JSON
 * in PlayerPrefs under "settings". On Start the manager loads it, or builds it from defaults, then
 * copies a snapshot into static fields. Options-menu callbacks edit currentSettings, and
 * checkApplyButton shows the accept and cancel buttons only while it differs from that snapshot.
 * applySettings saves and pushes the values live, while DiscardSettings writes the snapshot back.
 * Each frame, Update also switches between controller and PC input as gamepads appear or
 * disappear, and hides an idle cursor in controller mode.
 */
using UnityEngine;

[System.Serializable]
public class gameSettings
{
	public int languageID = 0;

	/// <summary>
	/// x is the width and y the height; makeSettingsLive casts both to int for
	/// Screen.SetResolution.
	/// </summary>
	public Vector2 resolution;

	public bool fullscreen;

	public bool bloom = false;

	public bool AAPE = false;

	public bool tiltBlur = false;

    public bool minimap;
	
	public bool questLog;
	
	public bool useController = false;

	public float volume = 0.0f;
}

public class SparkleSettingsManager : MonoBehaviour
{
	public static SparkleSettingsManager instance;
	public gameSettings defaultSettings;
	public gameSettings currentSettings;

	bool dirty = false;
	GameObject applyButton, cancelButton;

	bool autoHideMouse = false;
	public bool isCursorHidden = false;
	/// <summary>
	/// Seconds left before an unmoved cursor hides; any mouse movement resets it to 5.
	/// </summary>
	public float autoHideMouseCounter = 5;

	Vector2 mouseOldPosition = new Vector2( 0 , 0 );

	/// <summary>
	/// Pending controller choice, which applySettings copies into currentSettings.useController.
	/// </summary>
	bool tmpControllerSetting;

	GameObject _buttonOption_n;

	/// <summary>
	/// Snapshot that the change check and DiscardSettings work from. Start fills only five of
	/// these; bloom, AAPE and blur stay false, which matches currentSettings because loading and
	/// initializing force those three off.
	/// </summary>
	private static bool _map = false, _log = false;
	private static float _volume = 1f;
	private static Vector2 _res = Vector2.zero;
	private static bool _full = false, _bloom = false, _AAPE = false, _blur = false;

	void Start()
	{
		instance = this;

		// A missing key yields an empty string, so a first run takes the default path.
		if (PlayerPrefs.GetString("settings").Length > 0)
		{
			loadSettings();	           
		}
		else
		{
			Debug.Log("No settings file found. Initializing default settings.");
			initializeSettings();
		}

	    QualitySettings.vSyncCount = 0;

		// Taken after loading, so no setting counts as changed yet.
		_map = instance.currentSettings.minimap;
		_log = instance.currentSettings.questLog;
		_volume = instance.currentSettings.volume;
		_res = instance.currentSettings.resolution;
		_full = instance.currentSettings.fullscreen;
	}

	void Update()
	{
		// Detection overrides the setting every frame without waiting for apply. The pending value
		// follows it, so a later apply does not undo the change.
		if (currentSettings.useController && !IsGamePadConnected())
		{
			currentSettings.useController = false;
			tmpControllerSetting = false;
			setupControllerInput();
		}
		else
		if (!currentSettings.useController && IsGamePadConnected())
		{
			currentSettings.useController = true;
			tmpControllerSetting = true;
			setupControllerInput();
		}

		// The cursor only hides once isCursorHidden is also true, as sparkleCrosshair sets it.
		if (autoHideMouse && isCursorHidden)
		{
			// Example: a cursor left still for 5 seconds drains the counter below zero and is
			// hidden; the next movement resets the counter, and the cursor shows again on the
			// following frame.
			if (autoHideMouseCounter > 0)
			{
				autoHideMouseCounter -= Time.deltaTime;
				Cursor.visible = true;
				Cursor.lockState = CursorLockMode.Confined;
			}
			else
			{
				Cursor.visible = false;
				Cursor.lockState = CursorLockMode.Confined;
			}

			Vector2 mousePosition = Input.mousePosition;
			if (mousePosition != mouseOldPosition)
			{
				autoHideMouseCounter = 5;
				mouseOldPosition = mousePosition;
			}
		}
	}

    private static UIToggle _mapToggle;
	private static UIToggle MapToggle
	{
		get
		{
			// Found by object name on first use and cached. The Unity null test also refetches
			// after the object is destroyed, and if no active object has that name, the
			// GetComponent call on null throws.
			if (!_mapToggle)
			{
				_mapToggle = GameObject.Find("option_minimap").GetComponent<UIToggle>();
			}
			return _mapToggle;
		}
	}

	private static UIToggle _questToggle;
	private static UIToggle QuestToggle
	{
		get
		{
			if (!_questToggle)
			{
				_questToggle = GameObject.Find("option_questlog").GetComponent<UIToggle>();
			}
			return _questToggle;
		}
	}

    private static UISlider _volumeSlider;
	private static UISlider VolumeSlider
	{
		get
		{
			if (!_volumeSlider)
			{
				_volumeSlider = GameObject.Find("option_volume").GetComponent<UISlider>();
			}
			return _volumeSlider;
		}
	}

    private static UIToggle _fullscreenToggle;
	private static UIToggle FullscreenToggle
	{
		get
		{
			if (!_fullscreenToggle)
			{
				_fullscreenToggle = GameObject.Find("option_fullscreen").GetComponent<UIToggle>();
			}
			return _fullscreenToggle;
		}
	}

    private static UIToggle _bloomToggle;
	private static UIToggle BloomToggle
	{
		get
		{
			if (!_bloomToggle)
			{
				_bloomToggle = GameObject.Find("option_bloom").GetComponent<UIToggle>();
			}
			return _bloomToggle;
		}
	}

    private static UIToggle _AAPEToggle;
	private static UIToggle AAPEToggle
	{
		get
		{
			if (!_AAPEToggle)
			{
				_AAPEToggle = GameObject.Find("option_AAPE").GetComponent<UIToggle>();
			}
			return _AAPEToggle;
		}
	}

    private static UIToggle _blurToggle;
	private static UIToggle BlurToggle
	{
		get
		{
			if (!_blurToggle)
			{
				_blurToggle= GameObject.Find("option_blur").GetComponent<UIToggle>();
			}
			return _blurToggle;
		}
	}

	private static UISlider _resolutionSlider;
	private static UISlider ResolutionSlider
	{
		get
		{
			if (!_resolutionSlider)
			{
				_resolutionSlider = GameObject.Find("option_resolution").GetComponent<UISlider>();
			}
			return _resolutionSlider;
		}
	}

	OptionsButtons _buttons;
    /// <summary>
    /// Takes a full snapshot of currentSettings and pushes minimap, quest log, volume and
    /// fullscreen into their widgets; bloom, AAPE, blur and resolution are only snapshotted. It
    /// needs instance, so Start must have run.
    /// </summary>
    public static void UpdateCurrentSettings()
	{
		_map = instance.currentSettings.minimap;
		_log = instance.currentSettings.questLog;
		_volume = instance.currentSettings.volume;
		_res = instance.currentSettings.resolution;
		_full = instance.currentSettings.fullscreen;
		_bloom = instance.currentSettings.bloom;
		_AAPE = instance.currentSettings.AAPE;
		_blur = instance.currentSettings.tiltBlur;

		MapToggle.Set(_map);
		QuestToggle.Set(_log);
		VolumeSlider.value = _volume;
		FullscreenToggle.Set(_full);
	}

	public static void DiscardSettings()
	{
		instance.DiscardSettings(0);
	}

	public void DiscardSettings(int i)
	{
		// Only while the options panel is visible.
		if (!SparkleGameManager.PanelOptions || !SparkleGameManager.PanelOptions.IsVisible())
		{
			return;
		}

		// Writes the snapshot back with button checks off, so the buttons are not refreshed for
		// each field. Volume reaches the sound player at once; resolution only takes effect on the
		// next makeSettingsLive.
		toggleChanged("option_minimap", _map, false);
		toggleChanged("option_questlog", _log, false);
		toggleChanged("option_fullscreen", _full, false);
		toggleChanged("option_bloom", _bloom, false);
		toggleChanged("option_AAPE", _AAPE, false);
		toggleChanged("option_blur", _blur, false);

		volumeChanged(_volume, false);
		resolutionChanged(_res, false);

		SparkleQuestManager.instance.initialize(-1);
	}

	// Call Functions
	public void volumeChanged(float v, bool checkButtons = true)
	{
		Debug.Log("Adjusting volume: " + v);
		currentSettings.volume = v;
		dirty = true;
		if (checkButtons)
		{
			checkApplyButton();
		}
		// Only this handler changes the live setting at once; the others wait for
		// makeSettingsLive.
		soundPlayer.instance.adjustingVolume(v);
	}

	public void resolutionChanged(Vector2 v, bool checkButtons = true)
	{
		Debug.Log("Adjusting resolution: " + v);
		currentSettings.resolution = v;
		dirty = true;
		if (checkButtons)
		{
			checkApplyButton();
		}
	}

	public void toggleChanged(string s, bool v, bool checkButton = true)
	{
		// Matches the widget's object name exactly. An unknown name changes no field but still
		// refreshes the buttons. option_controller only stages the choice, and only as true while
		// a pad is connected.
		Debug.Log("Setting " + s + " changed to " + v);


		if (s == "option_bloom")
		{
			currentSettings.bloom = v;
		}

		if (s == "option_AAPE")
		{
			currentSettings.AAPE = v;
		}

		if (s == "option_fullscreen")
		{
			currentSettings.fullscreen = v;
		}

		if (s == "option_blur")
		{
			currentSettings.tiltBlur = v;
		}

		if (s == "option_minimap")
		{
			currentSettings.minimap = v;
		}

		if (s == "option_questlog")
		{
			currentSettings.questLog = v;
		}

		if (s == "option_controller")
		{
			tmpControllerSetting = v && IsGamePadConnected();
		}

		dirty = true;
		if(checkButton){
			checkApplyButton();    
		}
	}

	public void resolutionChanged(string s)
	{
		Debug.Log("Changing resolution to " + s);
		// Expects WIDTHxHEIGHT, so "1280x720" gives x 1280 and y 720. Without an x, index 1 throws
		// IndexOutOfRangeException, and non-numeric parts make int.Parse throw FormatException.
		string[] resolution = s.Split(new [] {'x'});
		currentSettings.resolution.x = int.Parse(resolution[0]);
		currentSettings.resolution.y = int.Parse(resolution[1]);
		dirty = true;
		checkApplyButton();
	}

	public void makeSettingsLive()
	{

        // The quest-log setting sets the alpha of every UIPanel below Panel - GUI, except that
        // root, to 1 or 0. Nothing happens if the root is absent.
        GameObject target = GameObject.Find("Panel - GUI");

        if (target)
        {
            UIPanel[] panels = target.GetComponentsInChildren<UIPanel>();

            foreach (UIPanel p in panels)
            {
                if (p.gameObject.name != "Panel - GUI")
                {
                    if (currentSettings.questLog)
                    {
                        p.alpha = 1.0f;
                    }
                    else
                    {
                        p.alpha = 0;
                    }
                }
            }
        }

		setupControllerInput();

		Screen.SetResolution((int)currentSettings.resolution.x, (int)currentSettings.resolution.y, currentSettings.fullscreen);

		planeSizeToCamera.instance.rescale();

	}

	/// <summary>
	/// Sets controller mode from the detection result, as Update does when a pad comes or goes.
	/// </summary>
	private void  checkControllers(){

		bool controllerMode = IsGamePadConnected();

		currentSettings.useController = controllerMode;
		tmpControllerSetting = controllerMode;

	}

	public bool IsGamePadConnected()
	{
		// Any non-empty name counts as a connected pad; empty entries are skipped.
		string[] names = Input.GetJoystickNames();
		bool gamepadConnected = false;
		for (int i = 0; i < names.Length; i ++)
		{
			if (!string.IsNullOrEmpty(names[i]))
			{
				gamepadConnected = true;
				break;
			}
		}

		return gamepadConnected;
	}

	private void setupControllerInput()
	{

		// Controller mode starts the 5-second cursor auto-hide and loads the Controller preset. PC
		// mode shows the cursor and loads the PC preset. Both keep the cursor confined.
		if( currentSettings.useController )
		{
			autoHideMouseCounter = 5;
			autoHideMouse = true;

			InputManager.instance.LoadDefaultPreset( "Controller" );
			if(UICamera.current){
				UICamera.current.useController = true;
			}
		}
		else
		{
			autoHideMouse = false;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.Confined;

			InputManager.instance.LoadDefaultPreset( "PC" );	

			if(UICamera.current){
				UICamera.current.useController = false;
			}
		}

	}

	public void saveSettings()
	{		

		
		PlayerPrefs.SetString("settings", JsonUtility.ToJson(currentSettings));
	}

	public void loadSettings()
	{

		// Not all saved values survive: fullscreen follows the real screen, the three effects are
		// forced off, and useController is then replaced by pad detection.
		currentSettings = JsonUtility.FromJson<gameSettings> (PlayerPrefs.GetString("settings"));
		currentSettings.fullscreen = Screen.fullScreen;
		currentSettings.AAPE = false;
		currentSettings.bloom = false;
		currentSettings.tiltBlur = false;

		tmpControllerSetting = currentSettings.useController;
	    
		checkControllers();
		setupControllerInput();

	}

	// Options Buttons Functions
	public void initializeSettings()
	{
		// gameSettings is a class, so this shares the object, and the writes below also change
		// defaultSettings.
		currentSettings = defaultSettings;
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
		currentSettings.resolution = currentResolution;
		currentSettings.fullscreen = Screen.fullScreen;
		currentSettings.AAPE = false;
		currentSettings.bloom = false;
		currentSettings.tiltBlur = false;

		saveSettings();
		
		tmpControllerSetting = currentSettings.useController;
		checkControllers();
		setupControllerInput();
		
		Debug.Log( "Setting initialzied" );
							
	}

	public void applySettings(int i)
	{

		// Commits the staged controller choice before saving.
		currentSettings.useController = tmpControllerSetting;
		Debug.Log("Applying settings.");
		saveSettings();
		makeSettingsLive();
		dirty = false;
		checkApplyButton();

		if( instance.currentSettings.useController )
		{
		    // Had to put this in order to avoid crash
		    UICamera.currentScheme = UICamera.ControlScheme.Controller;

            // In controller mode, the options button, found by name once, becomes the selected UI
            // object.
            if (!_buttonOption_n)
            {
 			    _buttonOption_n = GameObject.Find("Button - Options_n");
            }

			UICamera.selectedObject = _buttonOption_n;
		}
	}    
 
	public void checkApplyButton()
	{
        // Refreshes the quest log, which has a problem with the panel alpha.
	       SparkleQuestManager.instance.initialize(-1);

		// Exact comparison against the snapshot: with _volume at 0.5, moving the slider to 0.7
		// shows accept and cancel, and moving back to 0.5 hides them again.
		bool dirtyTmp = 
			(currentSettings.questLog != _log) || 
			(currentSettings.minimap != _map) ||
			(currentSettings.volume != _volume) ||
			(currentSettings.fullscreen != _full) ||
			(currentSettings.bloom != _bloom) ||
			(currentSettings.AAPE != _AAPE) || 
			(currentSettings.tiltBlur != _blur) ||
			(currentSettings.resolution != _res);


        // Without an OptionsButtons in the scene, the method returns after the quest manager has
        // already been reinitialized.
        if(!_buttons)
		{
			_buttons = FindObjectOfType<OptionsButtons>();
		}
		if (!_buttons)
		{
			return;
		}

		if (_buttons.accept)
		{
			_buttons.accept.SetActive(dirtyTmp);
		}

		if (_buttons.cancel)
		{
			_buttons.cancel.SetActive(dirtyTmp);
		}
	}
}
