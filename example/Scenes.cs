/*
 * Registers a builder for each scene name and provides the helpers that every scene builder uses.
 * Register maps 00_gameReset through 04_gameMenu and the ten lvl_ scenes to their builders.
 * GameInit makes the persistent GAME object with the game data, sound, fader, input, settings and
 * game manager. Data assembles gameData from the partial level and player fills, plus switches,
 * achievements and sound clips. SlotMenu builds five slot buttons and the create panel, which
 * SlotLabels and CreateEntry read back for Program.
 */
using System.Collections.Generic;
using SparkleGame;
using UnityEngine;

// The host part that Unity's scene files would hold: each scene's objects, named as the scripts
// look them up, with the values a scene would give them. Art is left blank.
public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("00_gameReset", () => Make("RESET").AddComponent<SparkleResetGame>());
		Engine.RegisterScene("01_gameInit", GameInit);
		Engine.RegisterScene("02_slotMenu", SlotMenu);
		Engine.RegisterScene("03_playerInit", PlayerInit);
		Engine.RegisterScene("04_gameMenu", GameMenu);
		// i.ToString("00") makes lvl_01 to lvl_10, the names that DataLevels stores; all ten
		// scenes share the Level builder.
		for (int i = 1; i <= 10; i++)
			Engine.RegisterScene("lvl_" + i.ToString("00"), Level);
	}

	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Passing false to SetParent keeps the child's local position instead of its world
		// position.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// A panel as the fades expect it: its first child is the window that a fade out hides.
	public static UIPanel Panel(string name, GameObject parent)
	{
		UIPanel panel = Add<UIPanel>(name, parent);
		// Panels start transparent; a caller that wants a panel shown sets its alpha, as the game
		// menu's main panel does.
		panel.alpha = 0;
		// Callers reach the window through transform.GetChild(0), so nothing may be parented to
		// the panel before this child.
		Make("Window", panel.gameObject);
		return panel;
	}

	public static UI_IntParamButton Button(string name, GameObject parent, string functionName, int intParam = 0)
	{
		UI_IntParamButton button = Add<UI_IntParamButton>(name, parent);
		button.functionName = functionName;
		button.intParam = intParam;
		return button;
	}

	public static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	// A click as NGUI delivers it.
	public static void Click(GameObject go)
	{
		// DontRequireReceiver lets a click on an object with no OnClick handler pass without an
		// error.
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static void GameInit()
	{
		// The InputManager keeps its own object: restarting its inputs destroys that object's children.
		InputManager input = Make("InputManager").AddComponent<InputManager>();
		GameObject game = Make("GAME");
		// Only GAME is kept across scene loads; the InputManager object is not.
		Object.DontDestroyOnLoad(game);
		Make("Main Camera", game).AddComponent<UICamera>();

		SparkleData data = game.AddComponent<SparkleData>();
		// The game data is set before any other component is added to GAME.
		data.data = Data();

		soundPlayer sound = game.AddComponent<soundPlayer>();
		sound.defaultSettings = new audioSettings();
		sound.sfxChannels = 8;

		screenFader fader = game.AddComponent<screenFader>();
		fader.maskRenderer = Make("Mask", game).AddComponent<MeshRenderer>();

		GameInitInput(input);
		game.AddComponent<MobileLabelManager>();
		game.AddComponent<SparkleMobileInput>();
		SparkleSettingsManager settings = game.AddComponent<SparkleSettingsManager>();
		settings.defaultSettings = new gameSettings();
		settings.defaultSettings.resolution = new Vector2(1920, 1080);
		settings.defaultSettings.volume = 1;
		game.AddComponent<SparkleCommunityManager>();
		AchievementNotification(game);
		// SparkleGameManager is added last, after the data, sound, fader, input, settings and
		// achievement notification are in place.
		game.AddComponent<SparkleGameManager>();
	}

	// Each part of the scene data is filled in its own file.
	static partial void GameInitInput(InputManager input);
	static partial void DataLevels(gameData d);
	static partial void DataPlayer(gameData d);

	public static gameData Data()
	{
		gameData d = new gameData();
		// Levels are filled first, then four switches and 32 achievements, then the player data.
		DataLevels(d);
		for (int i = 0; i < 4; i++)
			d.switches.Add(new sparkleSwitch());
		for (int i = 0; i < 32; i++)
		{
			achivement a = new achivement();
			a.info.Name.value[0] = "Achievement " + i;
			d.achivements.Add(a);
		}
		DataPlayer(d);
		d.menuBGM = Clip("menuBGM");
		d.errorSFX = Clip("errorSFX");
		d.clickSFX = Clip("clickSFX");
		d.createSlotSFX = Clip("createSlotSFX");
		d.loadLevelSFX = Clip("loadLevelSFX");
		d.menuOpenSFX = Clip("menuOpenSFX");
		d.menuCloseSFX = Clip("menuCloseSFX");
		d.startDialogSFX = Clip("startDialogSFX");
		d.collectRedSFX = Clip("collectRedSFX");
		d.collectGreenSFX = Clip("collectGreenSFX");
		d.collectBlueSFX = Clip("collectBlueSFX");
		d.levelUpSFX = Clip("levelUpSFX");
		d.damageSFX = Clip("damageSFX");
		d.attackSFX = Clip("attackSFX");
		d.createGeneSFX = Clip("createGeneSFX");
		return d;
	}

	static AudioClip Clip(string name)
	{
		return (AudioClip)Resources.Load(name, typeof(AudioClip));
	}

	static void SlotMenu()
	{
		GameObject root = Make("SlotMenu");
		Label("LabelLoad", root, "");
		Panel("Panel - Logo", root);
		UIPanel main = Panel("Panel - Main", root);
		GameObject slots = Make("SlotButtonsRoot", main.transform.GetChild(0).gameObject);
		// Five slots, passed to pickSlot as 0 to 4 and named Slot1 to Slot5; every label starts as
		// Create.
		for (int i = 0; i < 5; i++)
		{
			UI_IntParamButton slot = Button("Button - Slot" + (i + 1), slots, "pickSlot", i);
			Label("Label", slot.gameObject, "Create");
			slot.gameObject.AddComponent<UIButton>();
			slot.gameObject.AddComponent<UIKeyNavigation>();
		}
		Make("Button - Create", main.gameObject);

		UIPanel confirm = Panel("Panel - ConfirmLoad", root);
		Button("Button - ConfirmYes_n", confirm.transform.GetChild(0).gameObject, "applyPickSlot");

		UIPanel create = Panel("Panel - CreateSlot", root);
		GameObject window = create.transform.GetChild(0).gameObject;
		GameObject input = Make("TextInput_Name", window);
		input.AddComponent<UIInput>();
		Label("Label", input, "Sparkle Name");
		GameObject createButton = Button("Button - CreateSlot", window, "applycreateSlot").gameObject;
		Button("Button - Back", window, "backToSlotMenu");

		// global:: is needed because, inside this class, SlotMenu names the method rather than the
		// component type.
		global::SlotMenu menu = root.AddComponent<global::SlotMenu>();
		menu.nameLabel = input;
		menu.createSlotButton = createButton;
	}

	public static List<string> SlotLabels()
	{
		List<string> labels = new List<string>();
		// GetComponentsInChildren returns the buttons in hierarchy order, so the list runs from
		// slot 1 to slot 5.
		foreach (UI_IntParamButton b in GameObject.Find("SlotButtonsRoot").GetComponentsInChildren<UI_IntParamButton>())
			labels.Add(b.GetComponentInChildren<UILabel>().text);
		return labels;
	}

	// The slot button after the saved ones, which reads "Create".
	public static GameObject CreateEntry()
	{
		UI_IntParamButton[] slots = GameObject.Find("SlotButtonsRoot").GetComponentsInChildren<UI_IntParamButton>();
		// The count of saved states is the index of the first free slot: with 2 saves, slots[2],
		// the third button, is returned.
		return slots[saveGameManager.availableSaveStates().Count].gameObject;
	}
}
