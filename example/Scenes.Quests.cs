/*
 * Builds the quest and dialogue parts of the game menu and fills the dialogue data for each level.
 * Three holders make the HUD log and six QuestLabels make the menu log. The menu log's opening
 * button both shows the panel and sends showMenuQuestLog to the SparkleQuestManager. DialogQuest
 * gets ten dialogue managers and ten quest entries, one per level index, all starting empty;
 * levels 0, 1, 2 and 9 then receive dialogues. Dialog and MakeQuest build the records, and each
 * dialogue names a quest to start and one to end.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;

// 04_gameMenu: the quest log on the HUD and in the menu, the dialogue panel and the dialogues of
// each level with the quests that finish it.
public static partial class Scenes
{
	static partial void GameMenuQuests(GameObject menu)
	{
		// The on-screen log: one holder per shown quest, under the HUD's window.
		GameObject hud = menu.transform.Find("Panel - GUI").GetChild(0).gameObject;
		// The HUD log gets three holders, each with its own anchor, panel, title, progress label
		// and sprite.
		for (int i = 0; i < 3; i++)
		{
			QuestLogHolder holder = Add<QuestLogHolder>("QuestLog_" + i, hud);
			holder.anchor = holder.gameObject.AddComponent<UIAnchor>();
			holder.panel = holder.gameObject.AddComponent<UIPanel>();
			holder.title = Label("Label - Title", holder.gameObject, "");
			holder.progress = Label("Label - Progress", holder.gameObject, "");
			holder.sprite = Add<UISprite>("Sprite", holder.gameObject);
		}

		SparkleQuestManager quests = Add<SparkleQuestManager>("SparkleQuestManager", menu);

		// The menu log: its labels in the scroll view, opened by the quest log button of the main
		// menu.
		UIPanel log = Panel("Panel - QuestLog", menu);
		GameObject scroll = Make("QuestLog_scrollView", log.transform.GetChild(0).gameObject);
		for (int i = 0; i < 6; i++)
		{
			QuestLabel label = Add<QuestLabel>("QuestLabel_" + i, scroll);
			label.questLabel = Label("Label - Quest", label.gameObject, "");
			label.queststate = Label("Label - State", label.gameObject, "");
			label.succesSprite = Add<UISprite>("Sprite - Success", label.gameObject);
			label.emptySprite = Add<UISprite>("Sprite - Empty", label.gameObject);
			label.separator = Add<UISprite>("Sprite - Separator", label.gameObject);
		}
		// The slider drives the scroll view on the same object, with up and down arrows placed on
		// the panel itself rather than inside its window.
		ScrollVewSlider slider = scroll.AddComponent<ScrollVewSlider>();
		slider._scroll = scroll.AddComponent<UIScrollView>();
		slider.upArrow = Add<UISprite>("Arrow - Up", log.gameObject).gameObject;
		slider.downArrow = Add<UISprite>("Arrow - Down", log.gameObject).gameObject;
		// The log's window starts off, like the panels passed to Hidden, so opening the log
		// enables it.
		log.transform.GetChild(0).gameObject.SetActive(false);
		GameObject open = Make("Button - QuestLog_n", menu.transform.Find("Panel - Main").GetChild(0).gameObject);
		open.AddComponent<UI_setWindowPanel>().panel = log;
		// The same button also calls showMenuQuestLog on the quest manager's object, so one click
		// both opens the log and fills it.
		UI_IntParamButton fill = open.AddComponent<UI_IntParamButton>();
		fill.functionName = "showMenuQuestLog";
		fill.target = quests.gameObject;

		// The dialogue panel: its text and the continue button that moves to the next line.
		GameObject ui = Make("Basic NGUI Dialogue UI with Continue Button", menu);
		ui.AddComponent<NGUIDialogueUI>();
		GameObject panel = Add<UIPanel>("Dialogue Panel", ui).gameObject;
		NewDialogueUIPanel dialogue = ui.AddComponent<NewDialogueUIPanel>();
		dialogue.panel = panel;
		dialogue.text = Label("Dialogue Label", panel, "");
		dialogue.button = Add<UIButtonMessage>("Continue Button", panel);
		// Continue sends OnContinue to the UI root, which holds both NGUIDialogueUI and
		// NewDialogueUIPanel.
		dialogue.button.target = ui;
		dialogue.button.functionName = "OnContinue";

		DialogQuest dq = Add<DialogQuest>("DialogQuest", menu);
		// Ten slots, for level indexes 0 to 9, matching the ten levels that DataLevels adds.
		dq.levelDialogs = new NewDialogueManager[10];
		dq.quests = new List<DialogQuest.LevelQuest>();
		for (int i = 0; i < 10; i++)
		{
			dq.levelDialogs[i] = new NewDialogueManager();
			dq.levelDialogs[i].dialog = new List<NewDialog>();
			dq.quests.Add(new DialogQuest.LevelQuest());
			// Every level's quest names start empty; only levels 0, 1, 2 and 9 get real names
			// below.
			dq.quests[i].quest1 = string.Empty;
			dq.quests[i].quest2 = string.Empty;
		}
		List<NewDialog> d = dq.levelDialogs[0].dialog;
		// In the tutorial chain, each dialogue ends the quest that the one before it started.
		// Tutorial2 ends Tutorial: Genetics and starts Tutorial: Skills with a target of 3.
		// Tutorial3 then ends Tutorial: Skills and starts only the empty quest.
		d.Add(Dialog("Tutorial", MakeQuest("Tutorial: Genetics", "Mix a gene in the gene lab.", 0), string.Empty, "Welcome, little one.", "Eat to grow, then mix your genes."));
		d.Add(Dialog("Tutorial2", MakeQuest("Tutorial: Skills", "Use your skill.", 3), "Tutorial: Genetics", "Well done.", "Now use your skill three times."));
		d.Add(Dialog("Tutorial3", null, "Tutorial: Skills", "You are ready for the sea."));
		dq.quests[0].quest1 = "Tutorial: Genetics";
		dq.quests[0].quest2 = "Tutorial: Skills";
		// Indexes 1 and 2 each get a quest with a target of 5, started by the first dialogue and
		// ended by the second. For i = 1 the names are L2, L2_end and Level 2 Quest.
		for (int i = 1; i < 3; i++)
		{
			string name = "Level " + (i + 1) + " Quest";
			dq.levelDialogs[i].dialog.Add(Dialog("L" + (i + 1), MakeQuest(name, "Eat the elements of this area.", 5), string.Empty, "This area is hungry.", "Eat what you find."));
			dq.levelDialogs[i].dialog.Add(Dialog("L" + (i + 1) + "_end", null, name, "The area is fed."));
			dq.quests[i].quest1 = name;
		}
		// Index 9 is the tenth level. Its first dialogue starts only the empty quest and ends
		// none.
		dq.levelDialogs[9].dialog.Add(Dialog("L1", null, string.Empty, "Far away, something wakes."));
		dq.levelDialogs[9].dialog.Add(Dialog("L10", MakeQuest("The Last Light", "Reach the light.", 0), "The Last Light", "This is the last light."));
		dq.quests[9].quest1 = "The Last Light";
	}

	static NewDialog Dialog(string name, NewQuest quest, string questToEnd, params string[] lines)
	{
		NewDialog d = new NewDialog();
		d.name = name;
		d.dialogueText = lines;
		// A dialogue given no quest gets one with an empty name and log and a target of 0, so
		// questToActivate is never null.
		d.questToActivate = quest != null ? quest : MakeQuest(string.Empty, string.Empty, 0);
		d.qustToEnd = questToEnd;
		return d;
	}

	static NewQuest MakeQuest(string name, string log, int maxValue)
	{
		NewQuest q = new NewQuest();
		q.name = name;
		q.description = log;
		// The same text fills both the description and the log.
		q.log = log;
		q.maxValue = maxValue;
		q.succesDialogue = string.Empty;
		return q;
	}
}
