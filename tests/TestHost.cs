using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PixelCrushers.DialogueSystem;
using SparkleGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The host part for tests: a fresh engine with the example's scenes, empty PlayerPrefs in a file of
// its own, an empty quest store and a new platform before each test; the game's static caches that
// outlive a scene are emptied. The errors logged from then on are kept for AssertClean.
public static class TestHost
{
	public static List<string> errors = new List<string>();

	public static void Reset()
	{
		Engine.Reset();
		UICamera.ResetStatic();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "sparkle-test-prefs-" + Environment.ProcessId + ".txt");
		PlayerPrefs.DeleteAll();
		PersistentDataManager.ApplySaveData("", DatabaseResetOptions.RevertToDefault);
		SparkleGameManager.collectables.Clear();
		PrefabHolder.prefabs.Clear();
		((Dictionary<string, GameObject>)typeof(SparkleCollectable).GetField("_pawns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		SparkleMobileInput.tabletModeEnable = false;
		Platform._platform = null;
		typeof(Platform).GetField("_platformInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Screen.SetResolution(1920, 1080, true);
		Scenes.Register();
		errors.Clear();
		Engine.log -= OnLog;
		Engine.log += OnLog;
	}

	static void OnLog(string line)
	{
		if (line.StartsWith("[Error]"))
			errors.Add(line);
	}

	// createGene logs its point totals through Debug.LogError; those plain numbers are no fault.
	public static void AssertClean()
	{
		Assert.True(errors.TrueForAll(l => int.TryParse(l.Substring(8), out _)), string.Join("\n", errors));
	}

	public static void RunUntil(Func<bool> done, float seconds = 30)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.frameTime)
			Engine.Frame();
	}

	// The game starts: 01_gameInit, then the slot menu the manager sets up.
	public static void OpenSlotMenu()
	{
		SceneManager.LoadScene("01_gameInit");
		Engine.RunSeconds(5);
	}

	public static void TypeName(string name)
	{
		GameObject.Find("TextInput_Name").GetComponentInChildren<UILabel>().text = name;
		Engine.Frame();
	}

	// After Create or a confirmed load: the game menu is up and set up.
	public static void WaitForGameMenu()
	{
		RunUntil(() => GameObject.Find("GameMenu") != null && !SparkleGameManager.instance.isLoading);
		Engine.RunSeconds(1);
	}

	// A new game as a player makes it with no saves: its name typed, Create clicked.
	public static void NewGame()
	{
		OpenSlotMenu();
		TypeName("Nemo");
		Scenes.Click(SlotMenu.Instance.createSlotButton);
		WaitForGameMenu();
	}

	// Then the first level, picked and confirmed on the world map; entering it starts play.
	public static void ToLevel()
	{
		NewGame();
		Scenes.Click(GameObject.Find("Button - World_n"));
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - Level0"));
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - LoadLevelYes_n"));
		RunUntil(() => GameObject.Find("SCENE") != null && !SparkleGameManager.instance.isLoading);
		Engine.RunSeconds(1.5f);
	}
}

// The game as the player reaches it: a new game with the game menu up, and then what a level's
// setup gives the creature (player control, nothing paused).
static class CreatureGame
{
	public static SparklePlayer sparkle;
	public static SparkleController controller;

	public static void Start()
	{
		TestHost.Reset();
		TestHost.NewGame();
		controller = SparkleController.currentPlayer;
		sparkle = controller.player;
		controller.controllType = sparkleControllerType.Player;
		Pause(false);
		// The creature starts with a random part of its digestion delay left.
		Engine.RunSeconds(0.6f);
	}

	public static void Pause(bool paused)
	{
		SparkleGameManager.instance.isPlayerPaused = paused;
		SparkleGameManager.instance.isWorldPaused = paused;
		SparkleGameManager.instance.isGamePaused = paused;
	}

	// An AI creature as a level holds it: under SCENE when a level is up, a root with the
	// creature's head and its tail's end, of species 0 at level 3. Aggressive ones carry their tag.
	public static SparklePlayer Creature(string name, sparkleControllerType type, Vector3 at)
	{
		List<specie> species = SparkleData.instance.data.species;
		if (species.Count == 0)
			species.Add(new specie { stats = new Stats { maxHp = 10, attack = 6, speed = 20, agility = 5, throtle = 500, friction = 1, absorptionDelay = 1, absorptionRange = 1 } });
		GameObject root = Scenes.Make(name, GameObject.Find("SCENE"));
		GameObject head = Scenes.Make(name + "Head", root);
		head.transform.position = at;
		if (type == sparkleControllerType.AI_Aggressive)
			head.tag = "AI_Aggressive";
		Scenes.Make("Pawn", head);
		head.AddComponent<Rigidbody>();
		head.AddComponent<SphereCollider>();
		head.AddComponent<MeshRenderer>();
		SparklePlayer ai = head.AddComponent<SparklePlayer>();
		ai.startLevel = 3;
		head.AddComponent<SparkleController>().controllType = type;
		SparkleTail tail = head.AddComponent<SparkleTail>();
		tail._player = ai;
		tail.head = head.transform;
		tail.playerRoot = root.transform;
		tail.chains.Add(Scenes.Make("End", root).transform);
		return ai;
	}
}
