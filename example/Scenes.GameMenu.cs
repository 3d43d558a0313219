using UnityEngine;

// 04_gameMenu: the game menu, the HUD and the panels.
public static partial class Scenes
{
	static void GameMenu()
	{
		GameObject menu = Make("GameMenu");
		GameMenuPanels(menu);
		GameMenuWorld(menu);
		GameMenuGenes(menu);
		GameMenuQuests(menu);
		GameMenuAchievements(menu);
		GameMenuResume(menu);
	}

	// Each part of the game menu is built in its own file.
	static partial void GameMenuPanels(GameObject menu);
	static partial void GameMenuWorld(GameObject menu);
	static partial void GameMenuGenes(GameObject menu);
	static partial void GameMenuQuests(GameObject menu);
	static partial void GameMenuAchievements(GameObject menu);

	// The pause menu and the panels it opens, the HUD root and the pad navigation.
	static partial void GameMenuPanels(GameObject menu)
	{
		// Its level-up button pauses, which fades it out, so its window stays on to keep that
		// button's fades running.
		UIPanel hud = Panel("Panel - GUI", menu);
		hud.dontDisactiveOnFade = true;
		hud.gameObject.AddComponent<AddUIPanel>();
		Make("virtualControllsWindow", menu).AddComponent<BoxCollider>();
		Make("BG - Hover", menu).AddComponent<UISprite>();
		Make("Crosshair", menu).AddComponent<sparkleCrosshair>();
		GameObject camera = Make("BG - Camera", menu);
		Make("BG - Plane", camera).AddComponent<planeSizeToCamera>().cam = camera.AddComponent<Camera>();

		menuDITracker tracker = menu.AddComponent<menuDITracker>();
		// Its entries fade it out, so its window stays on to keep their fades running. Create and
		// Load lead to it, so it shows when the menu opens.
		UIPanel main = Panel("Panel - Main", menu);
		main.dontDisactiveOnFade = true;
		main.alpha = 1;
		main.gameObject.AddComponent<AddUIPanel>();
		UIPanel options = Panel("Panel - Options", menu);
		options.gameObject.AddComponent<AddUIPanel>();
		UIPanel quit = Panel("Panel - Quit", menu);
		quit.gameObject.AddComponent<AddUIPanel>();
		UIPanel delete = Panel("Panel - Delete", menu);
		delete.gameObject.AddComponent<AddUIPanel>();
		UIPanel back = Panel("Panel - Back", menu);

		GameObject window = main.transform.GetChild(0).gameObject;
		MenuEntry(Make("Button - Options_n", window), tracker, options, main);
		MenuEntry(Make("Button - Quit_n", window), tracker, quit, main);
		MenuEntry(Make("Button - Delete_n", window), tracker, delete, main);
		Button("Button - QuitGame_n", quit.transform.GetChild(0).gameObject, "quitGame");
		Button("Button - QuitToMenu_n", quit.transform.GetChild(0).gameObject, "quitToSlotMenu");
		Button("Button - DeleteYes_n", delete.transform.GetChild(0).gameObject, "deleteCurrentSlot");
		GameObject backButton = Make("Button - Back_n", back.transform.GetChild(0).gameObject);
		MenuEntry(backButton, tracker, main, options, quit, delete);

		window = options.transform.GetChild(0).gameObject;
		foreach (string name in new[] { "option_minimap", "option_questlog", "option_fullscreen", "option_bloom", "option_AAPE", "option_blur" })
			Add<UIToggle>(name, window);
		Add<UISlider>("option_resolution", window);
		VolumeHoverController volume = Add<UISlider>("option_volume", window).gameObject.AddComponent<VolumeHoverController>();
		volume.leftHover = Make("Hover - Left", volume.gameObject);
		volume.rightHover = Make("Hover - Right", volume.gameObject);
		OptionsButtons buttons = window.AddComponent<OptionsButtons>();
		buttons.accept = Button("Button - Apply_n", window, "applySettings").gameObject;
		buttons.cancel = Button("Button - Cancel_n", window, "DiscardSettings").gameObject;
		// Both go back to the main menu through Back, whose window stays on for the fades.
		Message(buttons.accept, backButton, "OnClick");
		Message(buttons.cancel, backButton, "OnClick");
		Hidden(options, quit, delete);

		universalControllerInputs pad = menu.AddComponent<universalControllerInputs>();
		pad.tracker = tracker;
		pad.selectOnHide = GameObject.Find("Button - Options_n");
		pad.defaultPanel = main;
		foreach (UIPanel p in new[] { options, quit, delete })
		{
			pad.panelsToHide.Add(p);
			pad.useScale.Add(false);
		}
	}

	// The resume button: hidden until a level is set up.
	static void GameMenuResume(GameObject menu)
	{
		GameObject resume = Button("Button - Resume_n", menu, "togglePause").gameObject;
		resume.AddComponent<resumeButtonHack>();
	}

	// A hidden panel's window is off, as a fade out leaves it: opening the panel enables it.
	static void Hidden(params UIPanel[] panels)
	{
		foreach (UIPanel p in panels)
			p.transform.GetChild(0).gameObject.SetActive(false);
	}

	// A menu entry: a click fades its panel in over the others and is reported to the tracker.
	static void MenuEntry(GameObject go, menuDITracker tracker, UIPanel panel, params UIPanel[] hide)
	{
		UI_setWindowPanel set = go.AddComponent<UI_setWindowPanel>();
		set.panel = panel;
		set.panelsToHide.AddRange(hide);
		go.AddComponent<reportMenuSelection>().tracker = tracker;
	}
}
