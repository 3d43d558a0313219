using UnityEngine;

// 04_gameMenu: the world map with its level buttons.
public static partial class Scenes
{
	static partial void GameMenuWorld(GameObject menu)
	{
		UIPanel world = Panel("Panel - World", menu);
		Make("Button - World_n", world.transform.GetChild(0).gameObject);
	}
}
