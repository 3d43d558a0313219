/*
 * Builds the world map panel of the game menu and its three confirmation panels, and adds a World
 * entry to the main menu. It makes one level button per level in SparkleData.instance, so the game
 * data from 01_gameInit must exist when this scene is built. Each button sends loadLevel with its
 * index and carries the locked and unlocked icons for updateWorldLevelButtonIcon. All four panels
 * start with their windows off.
 */
using UnityEngine;

// 04_gameMenu: the world map with its level buttons, the level confirm panels.
public static partial class Scenes
{
	static partial void GameMenuWorld(GameObject menu)
	{
		UIPanel world = Panel("Panel - World", menu);
		world.gameObject.AddComponent<AddUIPanel>();
		GameObject window = world.transform.GetChild(0).gameObject;
		// The main menu's World entry opens it.
		UIPanel main = menu.transform.Find("Panel - Main").GetComponent<UIPanel>();
		// This finds Panel - Main and the menuDITracker made by GameMenuPanels, so GameMenu must
		// build the panels before the world part.
		MenuEntry(Make("Button - World_n", main.transform.GetChild(0).gameObject), menu.GetComponent<menuDITracker>(), world, main);
		LevelNameLabel levelName = Label("Label - LevelName", window, "").gameObject.AddComponent<LevelNameLabel>();

		// One button per level: it asks loadLevel for its index and shows its unlocked or locked icon.
		WorldButtonsRoot root = Make("WorldButtonsRoot", window).AddComponent<WorldButtonsRoot>();
		int count = SparkleData.instance.data.levels.Count;
		root.buttons = new UIButton[count];
		for (int i = 0; i < count; i++)
		{
			UI_IntParamButton button = Button("Button - Level" + i, root.gameObject, "loadLevel", i);
			button.levelNameLabel = levelName;
			root.buttons[i] = button.gameObject.AddComponent<UIButton>();
			// The labels start as Level 0 to Level 9, taken from the zero-based index.
			Label("Label", button.gameObject, "Level " + i).gameObject.AddComponent<labelToLVLName>();
			updateWorldLevelButtonIcon icon = button.gameObject.AddComponent<updateWorldLevelButtonIcon>();
			icon.levelID = i;
			icon.unlockedIcon = Add<UISprite>("Icon - Unlocked", button.gameObject).gameObject;
			icon.lockedIcon = Add<UISprite>("Icon - Locked", button.gameObject).gameObject;
		}
		menu.AddComponent<CheckForceUnlock>();

		UIPanel confirm = Panel("Panel - confirmLevel", menu);
		confirm.gameObject.AddComponent<AddUIPanel>();
		window = confirm.transform.GetChild(0).gameObject;
		Label("Label_confirmLevel", window, "");
		Button("Button - LoadLevelYes_n", window, "confirmLevel");

		UIPanel change = Panel("Panel - confirmChangeLevel", menu);
		change.gameObject.AddComponent<AddUIPanel>();
		window = change.transform.GetChild(0).gameObject;
		Label("Label_confirmChangeLevel", window, "");
		// Yes and No call the same confirmChangeLevel, with 1 and 0 as the parameter.
		Button("Button - ConfirmYes_n", window, "confirmChangeLevel", 1);
		Button("Button - ConfirmNo_n", window, "confirmChangeLevel", 0);

		UIPanel passed = Panel("Panel - PassedLevel", menu);
		passed.gameObject.AddComponent<AddUIPanel>();
		Make("PassedLevelOKButton", passed.transform.GetChild(0).gameObject);
		Hidden(world, confirm, change, passed);
	}
}
