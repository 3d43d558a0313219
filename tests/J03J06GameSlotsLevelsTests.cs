using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using SparkleGame;
using UnityEngine;
using Xunit;

public class J03J06GameSlotsLevelsTests
{
	public J03J06GameSlotsLevelsTests()
	{
		TestHost.Reset();
	}

	static saveGameBlock Saved(int slot)
	{
		// Reads the block back from PlayerPrefs, as the game stored it.
		return JsonUtility.FromJson<saveGameBlock>(PlayerPrefs.GetString("Slot_" + slot));
	}

	static bool Playing(AudioClip clip)
	{
		return soundPlayer.instance.channels.Any(c => c.isPlaying && c.clip == clip);
	}

	// A button sends its function with its int to GAME, as UI_IntParamButton does.
	static void Send(string function, int i = 0)
	{
		GameObject.Find("GAME").SendMessage(function, i);
	}

	[Fact]
	public void J03_ANameCreatesASavedBlockInTheFirstFreeSlotAndOpensTheGameMenu()
	{
		// Slot 0 is taken, so the new name must go to slot 1, the first free one.
		PlayerPrefs.SetString("Slot_0", JsonUtility.ToJson(new saveGameBlock(0.1f, 0, "Dory", "Dory", new Player(), "", new List<SparkleSavedObject>(), new List<int> { 0 })));
		TestHost.OpenSlotMenu();
		// Set before creating, so the game menu applies it on opening (checked as Screen.width
		// below).
		SparkleSettingsManager.instance.currentSettings.resolution = new Vector2(1280, 720);
		Scenes.Click(Scenes.CreateEntry());
		Engine.RunSeconds(1);
		TestHost.TypeName("Nemo");
		Scenes.Click(SlotMenu.Instance.createSlotButton);
		TestHost.WaitForGameMenu();

		// Slot 1, because slot 0 already holds Dory.
		saveGameBlock block = Saved(1);
		Assert.Equal("Nemo", block.slotName);
		Assert.Equal("Nemo", block.player.info.Name.value[0]);
		Assert.Equal(new List<int> { 0 }, block.unlockedLevels);
		Assert.Equal(1, SparkleGameManager.instance.currentGameBlock.slot);
		Assert.Equal("PLAYER", GameObject.Find("GAME").transform.Find("PLAYER").name);
		Assert.Null(GameObject.Find("SlotMenu"));
		Assert.NotNull(GameObject.Find("GameMenu"));
		// The main menu shows, and the creature waits in it for a level.
		Assert.Equal(1f, SparkleGameManager.PanelMain.alpha);
		Assert.True(SparkleGameManager.instance.isInMenus && SparkleGameManager.instance.isPlayerPaused);
		// The achievement list holds one entry per achievement in the game data.
		Assert.Equal(SparkleData.instance.data.achivements.Count, GameObject.Find("Achivements_scrollView").transform.childCount);
		Assert.Equal(1280, Screen.width);
		TestHost.AssertClean();
	}

	[Fact]
	public void EmptyOrDefaultNameIsRefused()
	{
		TestHost.OpenSlotMenu();
		// Both the empty name and the field's default text get the error sound and create nothing.
		foreach (string name in new[] { "", "Sparkle Name" })
		{
			TestHost.TypeName(name);
			Send("applycreateSlot");
			Assert.True(Playing(SparkleData.instance.data.errorSFX));
			// Long enough for a create to have opened GameMenu, so the asserts below show that
			// nothing followed.
			Engine.RunSeconds(4);
			Assert.Empty(saveGameManager.availableSaveStates());
			Assert.Null(GameObject.Find("GameMenu"));
		}
		TestHost.AssertClean();
	}

	[Fact]
	public void J04_ASavedSlotAsksToLoadAndBringsTheBlockBack()
	{
		Player player = new Player();
		player.level = 7;
		Gene gene = new Gene();
		gene.redAmount = 4;
		player.genotype.Add(gene);
		// Slot 3 while the button below is Slot1: buttons are numbered by position, not by slot.
		saveGameBlock block = new saveGameBlock(0.1f, 3, "Nemo", "Nemo", player, "", new List<SparkleSavedObject>(), new List<int> { 0, 2 });
		block.activeQuest.Add(new Quest("Find food", "d", "l", 1, 5, "", 0));
		block.currentBlockSwitches.Add(new sparkleSwitch { intValue = 1 });
		block.currentBlockAchivements.Add(new achivement { unlocked = true });
		// Quest state is saved with the block and then reset to default, so only the load can
		// bring it back.
		QuestLog.SetQuestState("River Tenants", QuestState.Success);
		saveGameManager.saveBlock(block);
		PersistentDataManager.ApplySaveData("", DatabaseResetOptions.RevertToDefault);
		TestHost.OpenSlotMenu();

		// The Create entry opens the create panel instead.
		Scenes.Click(Scenes.CreateEntry());
		Engine.RunSeconds(1);
		Assert.Equal(1, GameObject.Find("Panel - CreateSlot").GetComponent<UIPanel>().alpha);
		Scenes.Click(GameObject.Find("Button - Back"));
		Engine.RunSeconds(1);

		// The only save, so its button is the first one.
		Scenes.Click(GameObject.Find("Button - Slot1"));
		Engine.RunSeconds(1);
		Assert.Equal("Load Nemo?", GameObject.Find("LabelLoad").GetComponent<UILabel>().text);
		Assert.Equal(1, GameObject.Find("Panel - ConfirmLoad").GetComponent<UIPanel>().alpha);
		Scenes.Click(GameObject.Find("Button - ConfirmYes_n"));
		TestHost.WaitForGameMenu();

		saveGameBlock loaded = SparkleGameManager.instance.currentGameBlock;
		Assert.Equal(3, loaded.slot);
		Assert.Equal(7, loaded.player.level);
		Assert.Equal(4, loaded.player.genotype[0].redAmount);
		Assert.Equal(new List<int> { 0, 2 }, loaded.unlockedLevels);
		Assert.Equal("Find food", loaded.activeQuest[0].name);
		Assert.Equal(1, loaded.activeQuest[0].currentValue);
		Assert.Equal(1, loaded.currentBlockSwitches[0].intValue);
		Assert.True(loaded.currentBlockAchivements[0].unlocked);
		Assert.Equal(QuestState.Success, QuestLog.GetQuestState("River Tenants"));
		Assert.NotNull(GameObject.Find("GameMenu"));
		TestHost.AssertClean();
	}

	[Fact]
	public void J05_QuittingSavesTheGame_DeleteRemovesTheSlot()
	{
		// NewGame leaves Nemo in slot 0, with level 0 and only level 0 unlocked.
		TestHost.NewGame();
		SparkleGameManager.instance.currentGameBlock.player.level = 4;
		Scenes.Click(GameObject.Find("Button - Quit_n"));
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - QuitGame_n"));
		Assert.True(Engine.quitRequested);
		// Quit saves before the quit request, so the level set just before is on disk.
		Assert.Equal(4, Saved(0).player.level);

		// Closing the window saves through OnApplicationQuit.
		SparkleGameManager.instance.currentGameBlock.player.level = 5;
		Application.Quit();
		Assert.Equal(5, Saved(0).player.level);

		SparkleGameManager.instance.currentGameBlock.player.level = 6;
		Scenes.Click(GameObject.Find("Button - QuitToMenu_n"));
		// Quit to menu saves at once, before the scene changes.
		Assert.Equal(6, Saved(0).player.level);
		Engine.RunSeconds(5);
		Assert.Equal(new[] { "Nemo", "Create" }, Scenes.SlotLabels());

		Scenes.Click(GameObject.Find("Button - Slot1"));
		Scenes.Click(GameObject.Find("Button - ConfirmYes_n"));
		TestHost.WaitForGameMenu();
		Scenes.Click(GameObject.Find("Button - Delete_n"));
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - DeleteYes_n"));
		// Deletion is immediate, before the return to the slot menu.
		Assert.Empty(saveGameManager.availableSaveStates());
		Engine.RunSeconds(5);
		Assert.Equal(new[] { "Create" }, Scenes.SlotLabels());
		TestHost.AssertClean();
	}

	[Fact]
	public void ABlockWithNoNameIsNotSaved()
	{
		TestHost.NewGame();
		saveGameBlock block = SparkleGameManager.instance.currentGameBlock;
		block.slotName = string.Empty;
		block.player.level = 9;
		saveGameManager.saveCurrentGame();
		// The empty name skips the save, so slot 0 keeps Nemo at level 0 and not level 9.
		Assert.Equal("Nemo", Saved(0).slotName);
		Assert.Equal(0, Saved(0).player.level);
	}

	[Fact]
	public void J06_ALevelButtonAsksThenLoadsTheLevelUnderScene()
	{
		TestHost.NewGame();
		Scenes.Click(GameObject.Find("Button - World_n"));
		Engine.RunSeconds(1);
		Assert.Equal(1, GameObject.Find("Panel - World").GetComponent<UIPanel>().alpha);
		GameObject[] buttons = Enumerable.Range(0, 3).Select(i => GameObject.Find("WorldButtonsRoot").transform.GetChild(i).gameObject).ToArray();
		// Only level 0 is in unlockedLevels after NewGame.
		Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.activeSelf));

		Scenes.Click(buttons[0]);
		Engine.RunSeconds(1);
		Assert.Equal("Load Shallows?", GameObject.Find("Label_confirmLevel").GetComponent<UILabel>().text);
		Assert.Equal(1, GameObject.Find("Panel - confirmLevel").GetComponent<UIPanel>().alpha);
		Scenes.Click(GameObject.Find("Button - LoadLevelYes_n"));
		// Loading takes several frames, so the test waits for SCENE and for the loading flag to
		// clear.
		TestHost.RunUntil(() => GameObject.Find("SCENE") != null && !SparkleGameManager.instance.isLoading);

		SparkleGameManager gm = SparkleGameManager.instance;
		levelInfo level = SparkleData.instance.data.levels[0];
		// SCENE goes under GAME, so a later level must replace it there.
		Assert.Same(gm.transform, GameObject.Find("SCENE").transform.parent);
		Assert.Equal(level.lightIntensity, GameObject.Find("LIGHT").GetComponent<Light>().intensity);
		Assert.Equal(level.fogEnd, RenderSettings.fogEndDistance);
		Assert.Same(Resources.Load(level.backgroundTextureName), GameObject.Find("BGPlane").GetComponent<Renderer>().material.mainTexture);
		Assert.True(Playing((AudioClip)Resources.Load("Music/" + level.backgroundMusicName)));
		Assert.Equal(level.layers, gm.currentLayerLimit);
		Assert.Equal(0, gm.currentLevelID);
		Assert.Equal(sparkleControllerType.Player, SparkleController.currentPlayer.controllType);

		// Finishing the level unlocks the next one: when the menu shows again, so do its button
		// and unlocked icon.
		SparkleGameManager.UnlockNextLevel();
		Engine.RunSeconds(2);
		// The menu is closed during play, so its buttons are not active in the hierarchy.
		Assert.False(buttons[0].activeInHierarchy);
		Send("togglePause");
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - World_n"));
		Assert.Equal(new[] { true, false, true }, buttons.Select(b => b.activeSelf));
		// The lock icons update a frame after the panel opens.
		Engine.Frame();
		Assert.True(buttons[2].transform.Find("Icon - Unlocked").gameObject.activeSelf);
		Assert.False(buttons[2].transform.Find("Icon - Locked").gameObject.activeSelf);

		// Another level replaces the first: one SCENE remains, and play goes on in it.
		Scenes.Click(buttons[2]);
		Scenes.Click(GameObject.Find("Button - LoadLevelYes_n"));
		Engine.RunSeconds(6);
		Assert.Equal(2, gm.currentLevelID);
		// Inactive children are counted too, so a hidden leftover SCENE would also fail this.
		Assert.Single(gm.GetComponentsInChildren<Transform>(true), t => t.name == "SCENE");
		Assert.False(gm.isGamePaused || gm.isPlayerPaused || gm.isWorldPaused);
		Assert.Equal(1f, SparkleGameManager.PanelGUI.alpha);
		TestHost.AssertClean();
	}

	[Fact]
	public void LevelRules_PassedFirstLevel_UnlockOrder_ForceUnlock()
	{
		TestHost.NewGame();
		SparkleGameManager gm = SparkleGameManager.instance;
		saveGameBlock block = gm.currentGameBlock;

		// Level 0 is refused once switch 0 is 2 or more.
		block.currentBlockSwitches[0].intValue = 2;
		gm.levelToLoadIndex = 1;
		Scenes.Click(GameObject.Find("Button - World_n"));
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - Level0"));
		Assert.True(Playing(SparkleData.instance.data.errorSFX));
		Engine.RunSeconds(1);
		Assert.Equal(1, GameObject.Find("Panel - PassedLevel").GetComponent<UIPanel>().alpha);
		// The refusal leaves the pending level index unchanged.
		Assert.Equal(1, gm.levelToLoadIndex);
		// A level not unlocked yet is refused too.
		Send("loadLevel", 2);
		Assert.Equal(1, gm.levelToLoadIndex);

		// 0 -> 2 -> 1 -> 3 ... 9, then 10, which is never added; no level twice.
		List<int> order = new List<int>();
		gm.currentLevelID = 0;
		while (gm.currentLevelID != 10)
		{
			// Unlocking twice per step checks that a repeated unlock does not add the level again.
			SparkleGameManager.UnlockNextLevel();
			SparkleGameManager.UnlockNextLevel();
			gm.currentLevelID = SparkleGameManager.GetNextLevelID();
			order.Add(gm.currentLevelID);
		}
		Assert.Equal(new List<int> { 2, 1, 3, 4, 5, 6, 7, 8, 9, 10 }, order);
		Assert.Equal(new List<int> { 0, 2, 1, 3, 4, 5, 6, 7, 8, 9 }, block.unlockedLevels);

		// "River Tenants" done sets switch 15; level 9 unlocks only when switch 16 is also 2.
		block.unlockedLevels.Remove(9);
		// Switches 15 and 16 must exist, so the list is padded to 17 entries.
		while (block.currentBlockSwitches.Count < 17)
			block.currentBlockSwitches.Add(new sparkleSwitch());
		SparkleData.instance.data.levels[0].associatedQuests = "River Tenants";
		QuestLog.SetQuestState("River Tenants", QuestState.Success);
		CheckForceUnlock check = GameObject.Find("GameMenu").GetComponent<CheckForceUnlock>();
		check.CheckQuests();
		Assert.Equal(2, block.currentBlockSwitches[15].intValue);
		Assert.DoesNotContain(9, block.unlockedLevels);
		block.currentBlockSwitches[16].intValue = 2;
		check.CheckQuests();
		Assert.Contains(9, block.unlockedLevels);
		// A level with no quests before the one that holds it does not end the scan.
		block.unlockedLevels.Remove(9);
		SparkleData.instance.data.levels[0].associatedQuests = string.Empty;
		SparkleData.instance.data.levels[1].associatedQuests = "River Tenants";
		check.CheckQuests();
		Assert.Contains(9, block.unlockedLevels);
		// Checked again, as each game menu does: still once.
		check.CheckQuests();
		Assert.Single(block.unlockedLevels.FindAll(l => l == 9));
		TestHost.AssertClean();
	}
}
