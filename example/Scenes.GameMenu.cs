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
	}

	// Each part of the game menu is built in its own file.
	static partial void GameMenuPanels(GameObject menu);
	static partial void GameMenuWorld(GameObject menu);
	static partial void GameMenuGenes(GameObject menu);
	static partial void GameMenuQuests(GameObject menu);
	static partial void GameMenuAchievements(GameObject menu);

	static partial void GameMenuPanels(GameObject menu)
	{
	}
}
