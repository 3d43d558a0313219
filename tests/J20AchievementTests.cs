using System.Collections.Generic;
using System.Reflection;
using SparkleGame;
using UnityEngine;
using Xunit;

public class J20AchievementTests
{
	List<string> errors = new List<string>();

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The host part: a fresh platform, the game object with its data (one achievement per
	// platform id; 1 has no icon), the community manager and the game manager, the notification
	// panel and the achievements menu of the game menu scene. The game manager is held still (its
	// Start boots the slot menu), so the instance its Start sets is set here.
	SparkleGameManager Host()
	{
		TestHost.Reset();
		Platform._platform = null;
		typeof(Platform).GetField("_platformInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Engine.log += l => { if (l.Contains("[Error]")) errors.Add(l); };

		GameObject game = new GameObject("GAME");
		SparkleData data = game.AddComponent<SparkleData>();
		for (int i = 0; i < PlatformConstants.ACHIEVEMENT_COUNT; i++)
		{
			achivement a = new achivement();
			a.info.Name.value[0] = "Ach " + i;
			a.info.Description.value[0] = "Desc " + i;
			a.icoResource = i == 1 ? string.Empty : "ico" + i;
			data.data.achivements.Add(a);
		}
		game.AddComponent<SparkleCommunityManager>();
		SparkleGameManager gm = game.AddComponent<SparkleGameManager>();
		gm.enabled = false;
		SparkleGameManager.instance = gm;

		GameObject note = new GameObject("Achivement_Notification");
		note.AddComponent<UIPanel>().alpha = 0;
		GameObject anchor = Child(note, "Anchor");
		Child(anchor, "achivementIco").AddComponent<UISprite>();
		Child(anchor, "achivementName").AddComponent<UILabel>();

		GameObject row = Child(new GameObject("Achivements_scrollView"), "Window_achivement");
		row.transform.localPosition = new Vector3(0, 300, 0);
		Child(row, "Anchor").AddComponent<UIAnchor>();
		Child(row, "Achivement_label").AddComponent<UILabel>();
		Child(row, "Achivement_description").AddComponent<UILabel>();
		Child(row, "achivementSprite").AddComponent<UISprite>();
		return gm;
	}

	// As createDatablock does once the slot is made or loaded.
	static List<achivement> FillBlock(SparkleGameManager gm)
	{
		gm.currentGameBlock.currentBlockAchivements = SparkleData.instance.data.achivements;
		return gm.currentGameBlock.currentBlockAchivements;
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
	public void J20_UnlockNotifiesAndFadesProgressUnlocksMenuListsAllAndPlatformSyncs()
	{
		SparkleGameManager gm = Host();
		Platform.Initialize();
		Platform.Current.UnlockAchievement(AchievementID.Grown);
		Engine.Run(3);
		List<achivement> block = FillBlock(gm);
		Engine.Frame();
		Assert.True(block[3].unlocked);
		Assert.Equal(1f, block[3].progress);
		Assert.Equal("Ach 3", NoteText());
		Assert.Equal("ico3", NoteIcon());
		Assert.Equal(1f, Note().alpha);
		Engine.RunSeconds(3.4f);
		Assert.Equal(0f, Note().alpha);

		SparkleCommunityManager.instance.unlockAchivement(5);
		Assert.True(block[5].unlocked);
		Assert.Equal("Ach 5", NoteText());
		Assert.Equal(1f, Note().alpha);
		Engine.Frame();
		Assert.True(Note().alpha < 1f);

		SparkleCommunityManager.instance.updateAchivementProgress(7, 1f);
		Assert.True(block[7].unlocked);

		SparkleCommunityManager.instance.initializeAchivementsMenu();
		Transform rows = GameObject.Find("Achivements_scrollView").transform;
		Assert.Equal(32, rows.childCount);
		for (int i = 0; i < 32; i++)
		{
			Transform r = rows.GetChild(i);
			Assert.Equal("Ach " + i, r.Find("Achivement_label").GetComponent<UILabel>().text);
			Assert.Equal("Desc " + i, r.Find("Achivement_description").GetComponent<UILabel>().text);
			bool open = i == 3 || i == 5 || i == 7;
			Assert.Equal(open ? Color.white : Color.gray, r.Find("Achivement_label").GetComponent<UILabel>().color);
			Assert.Equal(open ? "ico" + i : "noicon", r.Find("achivementSprite").GetComponent<UISprite>().spriteName);
		}
		Assert.Empty(errors);
	}

	[Fact]
	public void AnUnlockShowsOnceAndProgressClampsAtOneThenUnlocks()
	{
		List<achivement> block = FillBlock(Host());
		Engine.Frame();
		SparkleCommunityManager.instance.unlockAchivement(1);
		Assert.Equal("noicon", NoteIcon());
		Engine.RunSeconds(3.4f);
		SparkleCommunityManager.instance.unlockAchivement(1);
		Assert.Equal(0f, Note().alpha);

		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		Assert.Equal(0.8f, block[2].progress, 4);
		Assert.False(block[2].unlocked);
		Assert.Equal(0f, Note().alpha);
		SparkleCommunityManager.instance.updateAchivementProgress(2, 0.4f);
		Assert.Equal(1f, block[2].progress);
		Assert.True(block[2].unlocked);
		Assert.Equal("Ach 2", NoteText());
		Assert.Equal(1f, Note().alpha);
		Assert.Empty(errors);
	}

	[Fact]
	public void MenuRowsStepDownAndShowLockedOnesGreyWithThePlaceholder()
	{
		List<achivement> block = FillBlock(Host());
		block[1].unlocked = true;
		SparkleCommunityManager.instance.initializeAchivementsMenu();
		Transform rows = GameObject.Find("Achivements_scrollView").transform;
		Assert.Equal(new Vector3(0, 300, 0), rows.GetChild(0).localPosition);
		Assert.Equal(new Vector3(0, -150, 0), rows.GetChild(3).localPosition);

		// Unlocked with no icon of its own: the placeholder at full colour.
		UISprite open = rows.GetChild(1).Find("achivementSprite").GetComponent<UISprite>();
		Assert.Equal("noicon", open.spriteName);
		Assert.Equal(1f, open.color.a);
		Assert.Equal(Color.white, rows.GetChild(1).Find("Achivement_description").GetComponent<UILabel>().color);

		UISprite locked = rows.GetChild(4).Find("achivementSprite").GetComponent<UISprite>();
		Assert.Equal("noicon", locked.spriteName);
		Assert.Equal(0.5f, locked.color.a);
		Assert.Equal(Color.gray, rows.GetChild(4).Find("Achivement_description").GetComponent<UILabel>().color);
		Assert.Empty(errors);
	}

	[Fact]
	public void PlatformSyncTakesOnlyAchievedOnesOnceTheBlockIsReady()
	{
		SparkleGameManager gm = Host();
		Platform.Initialize();
		Platform.Current.UnlockAchievement(AchievementID.Mature, 0.5f);
		Platform.Current.ProgressAchievement(AchievementID.Sheppard, 100, 100);
		Assert.Equal(PlatformConstants.ACHIEVEMENT_COUNT, Platform.Current.GetAchievements().Length);
		Engine.Run(5);
		Assert.Equal(0f, Note().alpha);
		List<achivement> block = FillBlock(gm);
		Engine.Frame();
		Assert.True(block[26].unlocked);
		Assert.False(block[2].unlocked);
		Assert.Equal(0f, block[2].progress);

		// The sync ran once; later platform unlocks stay on the platform.
		Platform.Current.UnlockAchievement(AchievementID.Picker);
		Engine.Run(3);
		Assert.False(block[27].unlocked);
		Assert.Empty(errors);
	}

	[Fact]
	public void SheppardAndTunnelsMedusesUnlockOnlyOnTheirConditions()
	{
		SparkleGameManager gm = Host();
		List<achivement> block = FillBlock(gm);
		GameObject flock = new GameObject("Flock");
		achivementSheppard sheppard = flock.AddComponent<achivementSheppard>();
		Child(flock, "a");
		Child(flock, "b");
		gm.currentDialog = "DWay2";
		sheppard.OnConversationEnd();
		Assert.False(block[26].unlocked);
		Child(flock, "c");
		gm.currentDialog = "DWay1";
		sheppard.OnConversationEnd();
		Assert.False(block[26].unlocked);
		gm.currentDialog = "DWay2";
		sheppard.OnConversationEnd();
		Assert.True(block[26].unlocked);

		List<Quest> quests = gm.currentGameBlock.activeQuest;
		foreach (string n in new[] { "Meduse Nests", "Spikey Rivers", "River Tenants" })
			quests.Add(new Quest(n, "", "", 0, 1, "", 0));
		quests[0].state = DialogQuest.QuestState.finish;
		quests[1].state = DialogQuest.QuestState.finish;
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.False(block[25].unlocked);
		Assert.False(block[24].unlocked);
		quests[2].state = DialogQuest.QuestState.finish;
		quests.Add(new Quest("Rules of Nature", "", "", 0, 1, "", 0));
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.True(block[24].unlocked);
		Assert.False(block[25].unlocked);
		quests[3].state = DialogQuest.QuestState.finish;
		achivementsTunnelsMeduses.OnConversationEnd();
		Assert.True(block[25].unlocked);
		Assert.Empty(errors);
	}

	// The competition as a level holds it: the manager over its collectables (their own radar and
	// pawn set-up is another job's, so they are held still), the two bars and the panel.
	static void Competition(int collectables)
	{
		GameObject panel = new GameObject("Panel - competition");
		panel.AddComponent<UIPanel>().alpha = 0;
		Child(panel, "Window");
		Child(panel, "competitionBar_player").AddComponent<UISprite>();
		Child(panel, "competitionBar_competitors").AddComponent<UISprite>();

		GameObject root = new GameObject("Competition");
		root.SetActive(false);
		root.AddComponent<competitionManager>();
		for (int i = 0; i < collectables; i++)
		{
			GameObject c = Child(root, "collectable" + i);
			c.AddComponent<SparkleCollectable>().enabled = false;
			c.AddComponent<competitionCollectable>();
		}
		root.SetActive(true);
		Engine.Frame();
	}

	[Fact]
	public void CompetitionAwardsByShareAndCountsATieAsFailure()
	{
		List<achivement> block = FillBlock(Host());
		Competition(10);
		UIPanel panel = GameObject.Find("Panel - competition").GetComponent<UIPanel>();
		Engine.RunSeconds(0.4f);
		Assert.Equal(1f, panel.alpha);
		competitionManager cm = competitionManager.instance;
		Assert.Equal(10, cm.pointsAvailable);
		for (int i = 0; i < 3; i++)
			competitionManager.instance.competitorsPoint();
		for (int i = 0; i < 7; i++)
			competitionManager.instance.playerPoint();
		Assert.Null(competitionManager.instance);
		Assert.True(block[28].unlocked && block[29].unlocked && block[30].unlocked);
		Assert.False(block[31].unlocked);
		Engine.RunSeconds(3);
		UISprite bar = GameObject.Find("competitionBar_player").GetComponent<UISprite>();
		Assert.InRange(bar.width, 1000, 1040);
		Assert.InRange(GameObject.Find("competitionBar_competitors").GetComponent<UISprite>().width, 480, 520);
		Assert.Equal(0f, panel.alpha);
		Assert.False(panel.transform.GetChild(0).gameObject.activeSelf);

		block = FillBlock(Host());
		Competition(10);
		for (int i = 0; i < 5; i++)
		{
			competitionManager.instance.playerPoint();
			competitionManager.instance.competitorsPoint();
		}
		Assert.Null(competitionManager.instance);
		Assert.False(block[28].unlocked);

		block = FillBlock(Host());
		Competition(10);
		for (int i = 0; i < 2; i++)
			competitionManager.instance.competitorsPoint();
		for (int i = 0; i < 8; i++)
			competitionManager.instance.playerPoint();
		Assert.True(block[31].unlocked);
		Assert.Empty(errors);
	}

	[Fact]
	public void PlatformIdsFollowTheConstants()
	{
		Assert.Equal(PlatformConstants.ACHIEVEMENT_COUNT, (int)AchievementID.Last);
		PlatformAchievement a = new PlatformAchievement(AchievementID.Grown);
		Assert.Equal(string.Format(PlatformConstants.ACHIEVEMENT_TEMPLATE, 3), a.id);
		Assert.Equal("NEW_ACHIEVEMENT_1_3", a.id);
		Assert.StartsWith(" NEW_ACHIEVEMENT_1_3", a.log);
		a.achieved = true;
		Assert.StartsWith("[YES] NEW_ACHIEVEMENT_1_3", a.log);
		Assert.Equal(string.Format(PlatformConstants.LEADERBOARD_TEMPLATE, 1), new PlatformLeaderboard((LeaderboardID)0).id);
		Assert.Equal(string.Format(PlatformConstants.STAT_TEMPLATE, 12), new PlatformStats((StatType)2, 10).id);
	}
}
