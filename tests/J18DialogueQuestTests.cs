/*
 * Drives the dialogue and quest flow through the running game: a new game on the first level,
 * conversations started by terminals or by name and clicked through with the Continue button, then
 * checks of the current game block's quests, the on-screen quest holders and the pause menu's
 * quest log. Play and Player are shared with the action chain tests, which use the same game
 * set-up. Each test starts with Play, which resets the host and clears the alerts, and ends with
 * TestHost.AssertClean.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class J18DialogueQuestTests
{
	// The game as a player reaches a level: a new game on the first level.
	internal static SparkleGameManager Play()
	{
		// Reset comes before ToLevel, so every test starts from a fresh host and a fresh game
		// rather than from the previous test's state.
		TestHost.Reset();
		TestHost.ToLevel();
		// Clearing the alerts lets a test count only its own alerts, as the terminal test does
		// when it expects exactly one, and later exactly four.
		DialogueManager.alerts.Clear();
		return SparkleGameManager.instance;
	}

	// The player's creature entering a trigger, as the physics would report it.
	internal static Collider Player()
	{
		return SparkleController.CurrentSparklePlayer.GetComponent<Collider>();
	}

	/// <summary>
	/// One click on the dialogue panel's Continue button, then one frame, so the next line is on
	/// the label before the test reads it.
	/// </summary>
	static void Continue()
	{
		Scenes.Click(GameObject.Find("Continue Button"));
		Engine.Frame();
	}

	static string Line()
	{
		return GameObject.Find("Dialogue Label").GetComponent<UILabel>().text;
	}

	static Quest Active(string name)
	{
		// List.Find gives null when no active quest has the name, which is how the first test
		// shows that the quest is not handed out until the talk ends.
		return SparkleGameManager.instance.currentGameBlock.activeQuest.Find(q => q.name == name);
	}

	static QuestLogHolder Holder(int i)
	{
		// Index 0 holds the newest quest still in play: after Tutorial2 it shows Tutorial: Skills,
		// and the finished quest's holder is hidden.
		return SparkleQuestManager.instance.logQuests[i];
	}

	/// <summary>
	/// Starts the named conversation and clicks through it until the panel closes, so a test can
	/// finish a quest in one call.
	/// </summary>
	static void Talk(string name)
	{
		SparkleGame.Utilities.startConversation(name);
		Engine.Frame();
		while (NewDialogueUIPanel.PanelIsActive)
			Continue();
		// The first test shows that pausing lasts about 0.3 s after the panel closes, so 1.2 s
		// lets play resume before the next step.
		Engine.RunSeconds(1.2f);
	}

	[Fact]
	public void J18_ATerminalTalkShowsLineByLine_ThenHandsOutTheQuestAndTheLogsShowIt()
	{
		SparkleGameManager gm = Play();
		// The terminal goes under SCENE, and one frame lets it start before the player touches it.
		SparkleQuestTerminal terminal = Scenes.Add<SparkleQuestTerminal>("Terminal", GameObject.Find("SCENE"));
		terminal.databaseStringKey = "Tutorial";
		Engine.Frame();

		// Sending OnTriggerEnter with the player's collider stands in for the physics callback.
		terminal.SendMessage("OnTriggerEnter", Player());
		Engine.Frame();
		Assert.True(NewDialogueUIPanel.PanelIsActive);
		// Opening a talk sets all three pause flags at once.
		Assert.True(gm.isGamePaused && gm.isPlayerPaused && gm.isWorldPaused);
		Assert.Equal("Welcome, little one.", Line());
		Continue();
		Assert.Equal("Eat to grow, then mix your genes.", Line());
		// After the first line the quest is still missing: it is handed out only when the
		// conversation closes.
		Assert.Null(Active("Tutorial: Genetics"));
		Continue();
		Assert.False(NewDialogueUIPanel.PanelIsActive);
		Quest q = Active("Tutorial: Genetics");
		Assert.Equal(0, q.levelID);
		Assert.Equal(DialogQuest.QuestState.active, q.state);
		Assert.True(Holder(0).gameObject.activeSelf);
		Assert.Equal("Tutorial: Genetics", Holder(0).title.text);
		Assert.Equal("Mix a gene in the gene lab.", Holder(0).progress.text);
		// 0.3 s after the panel closes, all three pause flags are cleared.
		Engine.RunSeconds(0.3f);
		Assert.False(gm.isGamePaused || gm.isPlayerPaused || gm.isWorldPaused);

		// The next talk finishes the first quest and hands out a counted one.
		Talk("Tutorial2");
		Assert.Equal(DialogQuest.QuestState.finish, q.state);
		Assert.Equal("Tutorial: Skills", Holder(0).title.text);
		Assert.Equal("Use your skill.  0 / 3", Holder(0).progress.text);
		// With one quest finished and one active, only the first holder stays visible, so the HUD
		// log lists unfinished quests only.
		Assert.False(Holder(1).gameObject.activeSelf);

		// The menu log lists both, newest first, the finished one grey.
		gm.togglePause();
		Engine.RunSeconds(1);
		Scenes.Click(GameObject.Find("Button - QuestLog_n"));
		QuestLabel[] labels = GameObject.Find("QuestLog_scrollView").GetComponentsInChildren<QuestLabel>(true);
		Assert.Equal("Tutorial: Skills", labels[0].questLabel.text);
		Assert.Equal(Color.white, labels[0].questLabel.color);
		Assert.Equal("Tutorial: Genetics", labels[1].questLabel.text);
		Assert.Equal(Color.gray, labels[1].questLabel.color);
		// With two quests the third label is hidden.
		Assert.False(labels[2].gameObject.activeSelf);
		TestHost.AssertClean();
	}

	[Fact]
	public void QuestHandedOutOnce_LevelFinishedOnlyWithItsQuests_NextLevelUnlockedAndOfferedBelowNine()
	{
		SparkleGameManager gm = Play();
		Talk("Tutorial");
		// A second talk with the same terminal conversation adds no second copy of its quest.
		Talk("Tutorial");
		Assert.Single(gm.currentGameBlock.activeQuest);

		// One of the level's two quests finished: the level is not.
		Talk("Tutorial2");
		// Level 0 has two quests, so finishing only one of them unlocks nothing.
		Assert.Equal(new List<int> { 0 }, gm.currentGameBlock.unlockedLevels);
		Assert.False(gm.isGamePaused);

		Talk("Tutorial3");
		// Finishing the second quest unlocks level 2, which follows level 0 here, and marks it as
		// the level to load.
		Assert.Equal(new List<int> { 0, 2 }, gm.currentGameBlock.unlockedLevels);
		Assert.Equal(2, gm.levelToLoadIndex);
		Assert.True(gm.isGamePaused && gm.isInMenus);
		Assert.True(SparkleGameManager.PanelConfirmChangeLevel.IsVisible());
		// The offered level's name comes from the first entry of its localised name in the game
		// data.
		Assert.Equal("You've finished all quests in this area. \nGo to " + SparkleData.instance.data.levels[2].info.Name.value[0] + "?", SparkleActionManager.Label_confirmChangeLevel.text);

		// The offered level, with the pad on its Yes, starts with play going and needs only its
		// one quest; so does the one after it.
		Assert.Equal("Button - ConfirmYes_n", UICamera.selectedObject.name);
		// The chain runs 0 to 2, then 2 to 1, then 1 to 3: each level's talks are named after its
		// number plus one, so level 2 uses L3 and L3_end.
		foreach (int level in new[] { 2, 1 })
		{
			Scenes.Click(UICamera.selectedObject);
			// Waits up to 30 for the load to land on the level and finish, then lets play settle
			// before checking that nothing is paused.
			TestHost.RunUntil(() => gm.currentLevelID == level && !gm.isLoading, 30);
			Engine.RunSeconds(1.5f);
			Assert.False(gm.isGamePaused || gm.isPlayerPaused || gm.isWorldPaused);
			Talk("L" + (level + 1));
			Talk("L" + (level + 1) + "_end");
		}
		// Each finished level adds its successor in the order reached, giving 0, 2, 1, 3.
		Assert.Equal(new List<int> { 0, 2, 1, 3 }, gm.currentGameBlock.unlockedLevels);
		Assert.Equal(3, gm.levelToLoadIndex);
		Assert.EndsWith("Go to Kelp Forest?", SparkleActionManager.Label_confirmChangeLevel.text);

		// From level 9 on nothing is unlocked or offered.
		SparkleActionManager.Label_confirmChangeLevel.text = string.Empty;
		// Setting the level number directly skips the loads in between.
		gm.currentLevelID = 9;
		Talk("L10");
		Assert.Equal(DialogQuest.QuestState.finish, Active("The Last Light").state);
		// Finishing The Last Light on level 9 keeps the unlocked count at four.
		Assert.Equal(4, gm.currentGameBlock.unlockedLevels.Count);
		Assert.Equal(string.Empty, SparkleActionManager.Label_confirmChangeLevel.text);
		TestHost.AssertClean();
	}

	[Fact]
	public void QuestCounterClampsAndFinishes_LastObjectGoneStartsTheTalkOnce_NotWhileLoading()
	{
		SparkleGameManager gm = Play();
		Talk("Tutorial2");
		GameObject scene = GameObject.Find("SCENE");
		// The container is built inactive, so its components start only after their fields are
		// set.
		GameObject eggs = Scenes.Make("Eggs", scene);
		eggs.SetActive(false);
		DS_startConversationOnDestroy checker = eggs.AddComponent<DS_startConversationOnDestroy>();
		checker.conversationName = "Tutorial3";
		checker.questNameToUpdate = "Tutorial: Skills";
		// Each egg that goes adds 2 to the quest's counter.
		checker.valueToUpdate = 2;
		NewQuestInit init = eggs.AddComponent<NewQuestInit>();
		// On start the initializer turns on the objects in onStartActivate, which the hint check
		// below shows.
		init.needRestore = true;
		GameObject hint = Scenes.Make("Hint", scene);
		hint.SetActive(false);
		init.onStartActivate = new[] { hint };
		List<GameObject> all = new List<GameObject>();
		for (int i = 0; i < 4; i++)
			all.Add(Scenes.Make("Egg" + i, scene));
		foreach (GameObject egg in all)
			egg.AddComponent<DS_startConversationOnDestroyTerminal>().checker = checker;
		eggs.SetActive(true);
		Engine.Frame();
		Assert.True(hint.activeSelf);
		// Once the container is active, the checker has gathered the four eggs.
		Assert.Equal(4, checker.obs.Count);

		UnityEngine.Object.Destroy(all[0]);
		Engine.Frame();
		// One egg gone: 0 + 2 = 2 of 3.
		Assert.Equal("Use your skill.  2 / 3", Holder(0).progress.text);
		UnityEngine.Object.Destroy(all[1]);
		Engine.Frame();
		Quest skills = Active("Tutorial: Skills");
		// A second egg makes 2 + 2 = 4, which is clamped to the target 3 and finishes the quest.
		Assert.Equal(3, skills.currentValue);
		Assert.Equal(DialogQuest.QuestState.finish, skills.state);

		UnityEngine.Object.Destroy(all[2]);
		Engine.Frame();
		// The third egg is not the last, so no talk starts.
		Assert.False(NewDialogueUIPanel.PanelIsActive);
		UnityEngine.Object.Destroy(all[3]);
		Engine.Frame();
		// Only when the last gathered egg goes does the checker start its conversation.
		Assert.True(NewDialogueUIPanel.PanelIsActive);
		Assert.Equal("Tutorial3", gm.currentDialog);
		while (NewDialogueUIPanel.PanelIsActive)
			Continue();

		// Once only; and one gone while a load runs is not counted.
		GameObject late = Scenes.Make("Late egg", scene);
		late.AddComponent<DS_startConversationOnDestroyTerminal>().checker = checker;
		GameObject loaded = Scenes.Make("Egg in a load", scene);
		loaded.AddComponent<DS_startConversationOnDestroyTerminal>().checker = checker;
		Engine.Frame();
		// The conversation has already run once, so a later egg that goes starts nothing.
		UnityEngine.Object.Destroy(late);
		Engine.Frame();
		Assert.False(NewDialogueUIPanel.PanelIsActive);
		// Destroyed while the loading flag is set, this egg is not taken off the list, so it is
		// the one entry left.
		gm.isLoading = true;
		UnityEngine.Object.Destroy(loaded);
		Engine.Frame();
		gm.isLoading = false;
		Assert.Single(checker.obs);
		TestHost.AssertClean();
	}

	[Fact]
	public void MenuLogScrollsOnlyFromThreeQuests()
	{
		SparkleGameManager gm = Play();
		Talk("Tutorial");
		Talk("Tutorial2");
		gm.togglePause();
		Engine.RunSeconds(1);
		GameObject open = GameObject.Find("Button - QuestLog_n");
		Scenes.Click(open);
		GameObject scroll = GameObject.Find("QuestLog_scrollView");
		// With two quests the log cannot scroll, and pushing up on the pad leaves the view at 0.
		Assert.False(SparkleQuestManager.CanScroll());
		UICamera.selectedObject = scroll;
		// Pushing up on player 0's vertical axis, with the scroll view selected, is how the pad
		// scrolls the log.
		Rewired.ReInput.players.GetPlayer(0).SetAxis("MovementY", 1);
		Engine.Frame();
		Assert.Equal(0f, scroll.transform.localPosition.y);

		// A third quest, as a loaded game holds it.
		gm.currentGameBlock.activeQuest.Add(new Quest("Old Friend", "Meet an old friend.", "Meet an old friend.", 0, 0, string.Empty, 0));
		// Clicking the log button again rebuilds the list, which now holds three quests.
		Scenes.Click(open);
		Assert.True(SparkleQuestManager.CanScroll());
		Rewired.ReInput.players.GetPlayer(0).SetAxis("MovementY", 1);
		Engine.Frame();
		// With three quests, pushing up shows the up arrow and moves the view above 0.
		Assert.True(scroll.GetComponent<ScrollVewSlider>().upArrow.activeSelf);
		Assert.True(scroll.transform.localPosition.y > 0);
		TestHost.AssertClean();
	}

	[Fact]
	public void MenuLogShowsAsManyQuestsAsItHasLabels_AndOnlyTheCurrentOnes()
	{
		SparkleGameManager gm = Play();
		List<Quest> quests = gm.currentGameBlock.activeQuest;
		for (int i = 0; i < 7; i++)
			quests.Add(new Quest("Q" + i, "d", "l", 0, 0, string.Empty, 0));
		gm.togglePause();
		Engine.RunSeconds(1);
		GameObject open = GameObject.Find("Button - QuestLog_n");
		Scenes.Click(open);
		QuestLabel[] labels = GameObject.Find("QuestLog_scrollView").GetComponentsInChildren<QuestLabel>(true);
		Assert.Equal("Q6", labels[0].questLabel.text);
		// Newest first, so label 0 shows Q6 and label 5 shows Q1.
		Assert.Equal("Q1", labels[5].questLabel.text);

		// Fewer quests, as the tutorial's reset leaves them: the labels of the others go.
		quests.RemoveRange(1, 6);
		Scenes.Click(open);
		Assert.Equal("Q0", labels[0].questLabel.text);
		Assert.False(labels[1].gameObject.activeSelf);
		TestHost.AssertClean();
	}

	[Fact]
	public void TerminalNeedsThePlayerLevel_AndTheConditionQuestState()
	{
		SparkleGameManager gm = Play();
		GameObject scene = GameObject.Find("SCENE");
		SparkleQuestTerminal give = Scenes.Add<SparkleQuestTerminal>("Terminal - Give", scene);
		give._type = questTerminalType.GiveQuest;
		give.databaseStringKey = "Find Mother";
		give.conditionQuestName = "Find Mother";
		// The give terminal needs player level 2, and the abandon terminal acts only while the
		// quest is active.
		give.playerLevelRequirement = 2;
		SparkleQuestTerminal abandon = Scenes.Add<SparkleQuestTerminal>("Terminal - Abandon", scene);
		abandon._type = questTerminalType.AbandonQuest;
		abandon.databaseStringKey = "Find Mother";
		abandon.conditionQuestName = "Find Mother";
		abandon._questMustBe = QuestState.Active;
		Collider player = Player();
		Engine.Frame();

		give.SendMessage("OnTriggerEnter", player);
		// Below the level the give terminal only alerts and leaves the quest unassigned.
		Assert.Equal("You need to be at level 2 to take this quest.", DialogueManager.lastAlert);
		Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Find Mother"));
		abandon.SendMessage("OnTriggerEnter", player);
		Assert.Equal(QuestState.Unassigned, QuestLog.GetQuestState("Find Mother"));
		// Abandoning an unassigned quest changes nothing and adds no alert.
		Assert.Single(DialogueManager.alerts);

		gm.currentGameBlock.player.level = 2;
		give.SendMessage("OnTriggerEnter", player);
		Assert.Equal("Mission: Find Mother", DialogueManager.lastAlert);
		Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Find Mother"));
		give.SendMessage("OnTriggerEnter", player);
		// A second give while the quest is active alerts instead of handing it out again.
		Assert.Equal("Quest Already Active", DialogueManager.lastAlert);
		abandon.SendMessage("OnTriggerEnter", player);
		Assert.Equal("Failure: Find Mother", DialogueManager.lastAlert);
		Assert.Equal(QuestState.Failure, QuestLog.GetQuestState("Find Mother"));
		give.SendMessage("OnTriggerEnter", player);
		// The alerts counted are level, Mission, Already Active and Failure, so giving after a
		// failure adds no fourth alert.
		Assert.Equal(4, DialogueManager.alerts.Count);

		// Its children become the quest's target, added to the one it has.
		DialogueLua.SetItemField("Find Mother", "ValueTarget", 3);
		childrenAsQuestTarget target = Scenes.Add<childrenAsQuestTarget>("Mothers", scene);
		Scenes.Make("Mother", target.gameObject);
		Scenes.Make("Mother", target.gameObject);
		target.sum = true;
		target.changeCurrentToo = true;
		target.questName = "Find Mother";
		// Two frames let the component count its two children: 3 + 2 = 5 as the target and, with
		// changeCurrentToo, as the current value too.
		Engine.Run(2);
		Assert.Equal(5, DialogueLua.GetItemField("Find Mother", "ValueTarget").AsInt);
		Assert.Equal(5, DialogueLua.GetItemField("Find Mother", "ValueCurrent").AsInt);
		TestHost.AssertClean();
	}
}
