using System;
using System.Collections.Generic;
using UnityEngine;

// The start: what Unity would do for the game. It registers the scenes, creates the boot
// object and runs frames. Given a name, it types it and clicks Create as NGUI would.
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		new GameObject("intro").AddComponent<intro>();

		RunUntil(() => SparkleGameManager.instance != null && SparkleGameManager.instance.isInMenus, 30);
		List<string> slots = Scenes.SlotLabels();
		Debug.Log("Slots: " + string.Join(", ", slots));
		// A full slot menu has no Create entry.
		if (args.Length == 0 || !slots.Contains("Create"))
			return;

		if (SparkleGame.saveGameManager.availableSaveStates().Count > 0)
		{
			Scenes.Click(Scenes.CreateEntry());
			Engine.RunSeconds(1);
		}
		GameObject.Find("TextInput_Name").GetComponentInChildren<UILabel>().text = args[0];
		Engine.Frame();
		Scenes.Click(SlotMenu.Instance.createSlotButton);
		Func<bool> menuUp = () => GameObject.Find("GameMenu") != null && !SparkleGameManager.instance.isLoading;
		RunUntil(menuUp, 30);
		// A refused name leaves the game's own messages as the last word.
		if (menuUp())
			Debug.Log("Game menu is up for " + SparkleGameManager.instance.currentGameBlock.slotName);
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.frameTime)
			Engine.Frame();
	}
}
