/*
 * Checks how achievements reach the game block and the screen: synced from the platform at load or
 * new game, unlocked directly or through progress, announced by a notification panel that fades
 * out, and listed as rows in the game menu. NewGame and LoadGame return the current block's
 * achievement list. The later tests also cover the shepherd and tunnels achievements and the
 * competition manager's awards. Tests that call Platform.Initialize after TestHost.Reset set
 * platform state before the game starts, so the sync sees it.
 */
using System.Collections.Generic;
using SparkleGame;
using UnityEngine;
using Xunit;

public class J20AchievementTests
{
	// A new game: its block takes the data's achievements, the game menu lists them.
	static List<achivement> NewGame()
	{
		TestHost.NewGame();
		return SparkleGameManager.instance.currentGameBlock.currentBlockAchivements;
	}

	// A saved game with the given achievements, loaded from the slot menu.
	static List<achivement> LoadGame(List<achivement> achievements)
	{
		// The saved block is built by hand with the given list, written with saveBlock and loaded
		// through slot 1 and its confirm button.
		saveGameBlock saved = new saveGameBlock(0.1f, 0, "Nemo", "Nemo", new Player(), "", new List<SparkleSavedObject>(), new List<int> { 0 });
		saved.currentBlockAchivements = achievements;
		saveGameManager.saveBlock(saved);
		TestHost.OpenSlotMenu();
		Scenes.Click(GameObject.Find("Button - Slot1"));
		Scenes.Click(GameObject.Find("Button - ConfirmYes_n"));
		TestHost.WaitForGameMenu();
		return SparkleGameManager.instance.currentGameBlock.currentBlockAchivements;
	}

	static UIPanel Note()
	{
		return GameObject.Find("Achivement_Notification").GetComponent<UIPanel>();
	}

	static string NoteText()
	{
		return Note().transform.Find("Anchor/achivementName").GetComponent<UILabel>().text;
	}

	static string NoteIcon()
	{
		return Note().transform.Find("Anchor/achivementIco").GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void J20_PlatformSyncsOnLoad_UnlockNotifiesAndFades_ProgressUnlocks_MenuListsAll()
	{
		TestHost.Reset();
		Platform.Initialize();
		Platform.Current.UnlockAchievement(AchievementID.Grown);
		// The platform unlock made before loading shows up as entry 3, unlocked at progress 1, and
		// is announced.
		List<achivement> block = LoadGame(Scenes.Data().achivements);
		Assert.True(block[3].unlocked);
		Assert.Equal(1f, block[3].progress);
		Assert.Equal("Achievement 3", NoteText());
		// By 3.4 s the notification has faded to nothing.
		Engine.RunSeconds(3.4f);
		Assert.Equal(0f, Note().alpha);

		SparkleCommunityManager.instance.unlockAchivement(5);
		Assert.True(block[5].unlocked);
		Assert.Equal("Achievement 5", NoteText());
		// A new unlock shows the note at full alpha, and it begins to fade on the next frame.
		Assert.Equal(1f, Note().alpha);
		Engine.Frame();
		Assert.True(Note().alpha < 1f);

		SparkleCommunityManager.instance.updateAchivementProgress(7, 1f);
		Assert.True(block[7].unlocked);

		// The menu, built as the game was loaded, lists all; those locked then are grey.
		Transform rows = GameObject.Find("Achivements_scrollView").transform;
		Assert.Equal(32, rows.childCount);
		for (int i = 0; i < 32; i++)
		{
			UILabel label = rows.GetChild(i).Find("Achivement_label").GetComponent<UILabel>();
			Assert.Equal("Achievement " + i, label.text);
			if (i != 3)
				Assert.Equal(Color.gray, label.color);
		}
		TestHost.AssertClean();
	}

	[Fact]
	public void AnUnlockShowsOnceAndProgressClampsAtOneThenUnlocks()
	{
		TestHost.Reset();
		List<achivement> block = NewGame();
		SparkleData.instance.data.achivements[1].icoResource = "ico1";
		SparkleCommunityManager.instance.unlockAchivement(1);
		Assert.Equal("ico1", NoteIcon());
		Engine.RunSeconds(3.4f);
		// Unlocking an already unlocked entry again does not bring the faded note back.
		SparkleCommunityManager.instance.unlockAchivement(1);
		Assert.Equal(0f, Note().alpha);

		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		// Two steps of 0.4 make 0.8, which does not unlock and shows no note.
		Assert.Equal(0.8f, block[2].progress, 4);
		Assert.False(block[2].unlocked);
		Assert.Equal(0f, Note().alpha);
		// A third step gives 1.2, clamped to 1, which unlocks and shows the note with the
		// placeholder icon, since this entry has none.
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		Assert.Equal(1f, block[2].progress);
		Assert.True(block[2].unlocked);
		Assert.Equal("Achievement 2", NoteText());
		Assert.Equal("noicon", NoteIcon());
		Assert.Equal(1f, Note().alpha);
		TestHost.AssertClean();
	}

	[Fact]
	public void ProgressStepsReachThePlatformAsTheirTotal()
	{
		TestHost.Reset();
		Platform.Initialize();
		NewGame();
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.1f);
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.2f);
		// The platform receives the running total, 0.1 + 0.2 = 0.3, not the last step.
		Assert.Equal(0.3f, Platform.Current.GetAchievements()[2].percent, 4);
		TestHost.AssertClean();
	}

	[Fact]
	public void MenuRowsStepDown_UnlockedOnesShowTheirIconOrThePlaceholder_LockedOnesGrey()
	{
		// A saved game whose achievements 1 and 2 are unlocked, 2 and 4 with icons of their own, is
		// loaded.
		TestHost.Reset();
		List<achivement> achievements = new List<achivement>();
		for (int i = 0; i < 5; i++)
			achievements.Add(new achivement());
		achievements[1].unlocked = true;
		achievements[2].unlocked = true;
		achievements[2].icoResource = "ico2";
		achievements[4].icoResource = "ico4";
		LoadGame(achievements);

		Transform rows = GameObject.Find("Achivements_scrollView").transform;
		// Rows are placed 150 apart, so row 3 sits at 3 × -150 = -450.
		Assert.Equal(new Vector3(0, -450, 0), rows.GetChild(3).localPosition);
		UISprite placeholder = rows.GetChild(1).Find("achivementSprite").GetComponent<UISprite>();
		Assert.Equal("noicon", placeholder.spriteName);
		Assert.Equal(1f, placeholder.color.a);
		Assert.Equal(Color.white, rows.GetChild(1).Find("Achivement_description").GetComponent<UILabel>().color);
		Assert.Equal("ico2", rows.GetChild(2).Find("achivementSprite").GetComponent<UISprite>().spriteName);

		UISprite locked = rows.GetChild(4).Find("achivementSprite").GetComponent<UISprite>();
		Assert.Equal("noicon", locked.spriteName);
		// A locked entry shows the placeholder at half alpha even when it has an icon of its own,
		// as entry 4 does.
		Assert.Equal(0.5f, locked.color.a);
		Assert.Equal(Color.gray, rows.GetChild(4).Find("Achivement_description").GetComponent<UILabel>().color);
		TestHost.AssertClean();
	}

	[Fact]
	public void PlatformSyncTakesOnlyAchievedOnesOnce()
	{
		TestHost.Reset();
		Platform.Initialize();
		// A half-done unlock and a complete progress of 100 of 100; only the complete one should
		// come into the block.
		Platform.Current.UnlockAchievement(AchievementID.Mature, 0.5f);
		Platform.Current.ProgressAchievement(AchievementID.Sheppard, 100, 100);
		List<achivement> block = NewGame();
		Assert.True(block[26].unlocked);
		Assert.False(block[2].unlocked);
		// The half unlock is not taken: entry 2 stays locked at zero progress.
		Assert.Equal(0f, block[2].progress);

		// The sync ran once; later platform unlocks stay on the platform.
		Platform.Current.UnlockAchievement(AchievementID.Picker);
		// An unlock after the game has started is not synced in, even after three frames.
		Engine.Run(3);
		Assert.False(block[27].unlocked);
		TestHost.AssertClean();
	}

	[Fact]
	public void SheppardAndTunnelsMedusesUnlockOnlyOnTheirConditions()
	{
		TestHost.Reset();
		List<achivement> block = NewGame();
		SparkleGameManager gm = SparkleGameManager.instance;
		GameObject flock = new GameObject("Flock");
		achivementSheppard sheppard = flock.AddComponent<achivementSheppard>();
		Scenes.Make("a", flock);
		Scenes.Make("b", flock);
		gm.currentDialog = "DWay2";
		// Two children and DWay2: not enough.
		sheppard.OnConversationEnd();
		Assert.False(block[26].unlocked);
		Scenes.Make("c", flock);
		gm.currentDialog = "DWay1";
		// Three children, but the conversation that ended is DWay1.
		sheppard.OnConversationEnd();
		Assert.False(block[26].unlocked);
		gm.currentDialog = "DWay2";
		sheppard.OnConversationEnd();
		// Three children and DWay2 together unlock entry 26.
		Assert.True(block[26].unlocked);

		List<Quest> quests = gm.currentGameBlock.activeQuest;
		foreach (string n in new[] { "Meduse Nests", "Spikey Rivers", "River Tenants" })
			quests.Add(new Quest(n, "", "", 0, 1, "", 0));
		quests[0].state = DialogQuest.QuestState.finish;
		quests[1].state = DialogQuest.QuestState.finish;
		// Only two of the three river quests are finished, so neither entry unlocks.
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.False(block[25].unlocked);
		Assert.False(block[24].unlocked);
		quests[2].state = DialogQuest.QuestState.finish;
		quests.Add(new Quest("Rules of Nature", "", "", 0, 1, "", 0));
		// All three finished unlocks 24, while 25 waits on Rules of Nature.
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.True(block[24].unlocked);
		Assert.False(block[25].unlocked);
		quests[3].state = DialogQuest.QuestState.finish;
		// Finishing Rules of Nature unlocks 25.
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.True(block[25].unlocked);
		TestHost.AssertClean();
	}

	// The competition as a level holds it: the manager over its ten collectables (their own radar
	// and pawn set-up is another job's, so they are held still).
	static void Competition()
	{
		GameObject root = new GameObject("Competition");
		// The root stays inactive until all ten collectables are in place, so the manager starts
		// with all of them present.
		root.SetActive(false);
		root.AddComponent<competitionManager>();
		for (int i = 0; i < 10; i++)
		{
			GameObject c = Scenes.Make("collectable" + i, root);
			c.AddComponent<SparkleCollectable>().enabled = false;
			c.AddComponent<competitionCollectable>();
		}
		root.SetActive(true);
		Engine.Frame();
	}

	[Fact]
	public void CompetitionAwardsByShareAndCountsATieAsFailure()
	{
		TestHost.Reset();
		List<achivement> block = NewGame();
		// The game menu's competition panel with its two bars.
		UIPanel panel = Scenes.Panel("Panel - competition", GameObject.Find("GameMenu"));
		Scenes.Add<UISprite>("competitionBar_player", panel.gameObject);
		Scenes.Add<UISprite>("competitionBar_competitors", panel.gameObject);
		Competition();
		Engine.RunSeconds(0.4f);
		// Within 0.4 s the competition panel is fully shown, and ten points are in play.
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(10, competitionManager.instance.pointsAvailable);
		for (int i = 0; i < 3; i++)
			competitionManager.instance.competitorsPoint();
		for (int i = 0; i < 7; i++)
			competitionManager.instance.playerPoint();
		// All ten points are spent, so the competition ends and clears its instance.
		Assert.Null(competitionManager.instance);
		// A 7 to 3 win unlocks 28, 29 and 30 but not 31.
		Assert.True(block[28].unlocked && block[29].unlocked && block[30].unlocked);
		Assert.False(block[31].unlocked);
		Engine.RunSeconds(3);
		Assert.InRange(GameObject.Find("competitionBar_player").GetComponent<UISprite>().width, 1000, 1040);
		Assert.InRange(GameObject.Find("competitionBar_competitors").GetComponent<UISprite>().width, 480, 520);
		// After 3 s the bars have settled in these widths, and the panel has faded with its first
		// child turned off.
		Assert.Equal(0f, panel.alpha);
		Assert.False(panel.transform.GetChild(0).gameObject.activeSelf);

		for (int i = 28; i < 32; i++)
			block[i].unlocked = false;
		Competition();
		for (int i = 0; i < 5; i++)
		{
			competitionManager.instance.playerPoint();
			competitionManager.instance.competitorsPoint();
		}
		Assert.Null(competitionManager.instance);
		// A 5 to 5 tie counts as a loss: 28 stays locked.
		Assert.False(block[28].unlocked);

		Competition();
		for (int i = 0; i < 2; i++)
			competitionManager.instance.competitorsPoint();
		for (int i = 0; i < 8; i++)
			competitionManager.instance.playerPoint();
		// An 8 to 2 win unlocks 31.
		Assert.True(block[31].unlocked);
		TestHost.AssertClean();
	}
}
