/*
 * Runs scripted dialogues. StartConversation picks the dialogue list for the current level, pauses
 * game, world and player, and shows the panel. OnContinue shows one line per call. After the last
 * line it activates the dialogue's quest unless one of that name exists, finishes the named quest,
 * hides the panel and rebuilds the quest manager. If the level's quests are all finished, the next
 * level unlocks and a confirm panel opens after one second. Otherwise the pause flags clear after
 * 0.2 seconds.
 */
#region Using

using System.Collections.Generic;
using SparkleGame;
using UnityEngine;

#endregion


public class DialogQuest : MonoBehaviour
{
    /// <summary>
    /// Names of the quests that together finish one level. An empty quest2 means the level needs
    /// only quest1.
    /// </summary>
    [System.Serializable]
    public class LevelQuest
    {
        public string quest1;
        public string quest2;
    }

    #region Fields

    /// <summary>
    /// Indexed by SparkleGameManager.currentLevelID. Index 9 is also used for the dialogue named
    /// "L1".
    /// </summary>
    public NewDialogueManager[] levelDialogs;

    public NewDialog currentDialog;

    /// <summary>
    /// Line of currentDialog being shown. StartConversation resets it to 0 and OnContinue advances
    /// it.
    /// </summary>
    private int currentIndex;


    /// <summary>
    /// One entry per level ID, read by LeveFinished. A level ID past the end of the list makes the
    /// lookup throw.
    /// </summary>
    [SerializeField]
    public List<LevelQuest> quests;

    #endregion

    #region Properties

    /// <summary>
    /// Set to the last DialogQuest to run Awake. NewDialogueUIPanel.OnContinue reaches this object
    /// through it.
    /// </summary>
    public static DialogQuest Instance
    {
        get;
        private set;
    }

    #endregion

    #region Methods

    private void Awake()
    {
        Instance = this;
    }

    public void StartConversation(string name)
    {
        this.currentIndex = 0;
        // The current level's entry is read before the "L1" check, so currentLevelID must be a
        // valid index even when the override applies.
        var dialogManager = this.levelDialogs[SparkleGameManager.instance.currentLevelID];

        if (name == "L1")
        {
            dialogManager = this.levelDialogs[9];
        }

        // The first dialogue with a matching name wins. If no name matches, nothing is paused or
        // shown and only an error is logged.
        for (var i = 0; i < dialogManager.dialog.Count; i++)
        {
            if (dialogManager.dialog[i].name == name)
            {
                SparkleGameManager.instance.isGamePaused = true;
                SparkleGameManager.instance.isWorldPaused = true;
                SparkleGameManager.instance.isPlayerPaused = true;
                NewDialogueUIPanel.Instance.ShowPanel();
                this.currentDialog = dialogManager.dialog[i];
                this.SetDialog();
                return;
            }
        }

        Debug.LogError("Dialog '" + name + "' not found");
    }

    public void SetDialog()
    {
        NewDialogueUIPanel.Instance.text.text = this.currentDialog.dialogueText[this.currentIndex];
    }

    public void OnContinue()
    {

        // Each click sends every SparkleActionManager a start and then an end notice. The
        // achievement object, if present, is notified once per manager, so with no managers it
        // gets no notice.
        var allManagers = FindObjectsOfType<SparkleActionManager>();
        var ach = FindObjectOfType<achivementSheppard>();
        for (var i = 0; i < allManagers.Length; i++)
        {
            allManagers[i].OnConversationStart();
            allManagers[i].OnConversationEnd();
            if (ach != null)
            {
                ach.OnConversationEnd();
            }
        }
        this.currentIndex++;
        // Past the last line the dialogue ends. For example, with three lines, the third click
        // moves currentIndex to 3 and ends instead of showing a line.
        if (this.currentIndex >= this.currentDialog.dialogueText.Length)
        {
            // A null or unnamed questToActivate activates nothing.
            if (this.currentDialog.questToActivate != null && this.currentDialog.questToActivate.name != string.Empty)
            {
                NewQuest quest = currentDialog.questToActivate;
                // needAdd stays true only if no active quest has the same name, whatever that
                // quest's state. This keeps the same quest from being added twice.
                bool needAdd = true;
                for (int j = 0; j < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; j++)
                {
                    if (SparkleGameManager.instance.currentGameBlock.activeQuest[j].name == quest.name)
                    {
                        needAdd = false;
                        break;
                    }
                }
                if (needAdd == true)
                {
                    int associateLvl = SparkleGameManager.instance.currentLevelID;

                    // The new quest records the level in which the dialogue ended.
                    Quest newQuest = new Quest(quest.name, quest.description, quest.log, quest.currentValue, quest.maxValue, quest.succesDialogue, associateLvl);
                    SparkleGameManager.instance.currentGameBlock.activeQuest.Add(newQuest);
                }
            }

            // Every active quest named qustToEnd is marked finished, including one added just
            // above.
            for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
            {
                if (SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == this.currentDialog.qustToEnd)
                {
                    SparkleGameManager.instance.currentGameBlock.activeQuest[i].state = QuestState.finish;
                }
            }

            achivementsTunnelsMeduses.OnConversationEnd();
            NewDialogueUIPanel.Instance.HidePanel();
            SparkleQuestManager.instance.initialize(SparkleGameManager.instance.currentLevelID);
            SparkleGameManager.instance.unpauseGame();
            if (LeveFinished() == true)
            {
                int leveId = SparkleGameManager.instance.currentLevelID;
                // Level IDs 9 and above get no unlock or next-level panel.
                if (leveId < 9)
                {
                    SparkleGameManager.UnlockNextLevel();
                    // Invoke finds its method by name at run time. Renaming NextLevelPanel or
                    // Unpause breaks these calls without a compile error.
                    Invoke("NextLevelPanel", 1f);
                }
            }
            else
            {
                // Unpause clears the pause flags directly 0.2 seconds later. In the finished-level
                // branch, NextLevelPanel sets them again instead.
                Invoke("Unpause", 0.2f);
            }
        }
        else
        {
            this.SetDialog();
        }
    }

    void Unpause()
    {
        SparkleGameManager.instance.isGamePaused = false;
        SparkleGameManager.instance.isPlayerPaused = false;
        SparkleGameManager.instance.isWorldPaused = false;
    }

    /// <summary>
    /// Pauses everything, enters menus and stores the next level ID in levelToLoadIndex. It then
    /// fades in the change-level panel with a prompt naming that level's first Name value and makes
    /// the Yes button the selected UI object.
    /// </summary>
    void NextLevelPanel()
    {
        SparkleGameManager.instance.isGamePaused = true;
        SparkleGameManager.instance.isPlayerPaused = true;
        SparkleGameManager.instance.isWorldPaused = true;
        SparkleGameManager.instance.isInMenus = true;
        SparkleGameManager.instance.levelToLoadIndex = SparkleGameManager.GetNextLevelID();
        string confirmText = string.Empty;
        int levelnumb = SparkleGameManager.instance.levelToLoadIndex;
        confirmText = "You've finished all quests in this area. \nGo to " + SparkleData.instance.data.levels[levelnumb].info.Name.value[0] + "?";
        StartCoroutine(Utilities.fadeInWindow(SparkleGameManager.PanelConfirmChangeLevel, 5f));
        SparkleActionManager.Label_confirmChangeLevel.text = confirmText;
        UICamera.selectedObject = GameObject.Find("Button - ConfirmYes_n");
    }

    /// <summary>
    /// Returns true once quest1 and quest2 of the current level are both active quests in the
    /// finish state. An empty quest2 counts as done, so quest1 "A" with quest2 "" needs only A
    /// finished. With no active quests it returns false.
    /// </summary>
    private bool LeveFinished()
    {
        bool secondQuestCompleted = false;
        bool firstQuestCompleted = false;
        if (this.quests[SparkleGameManager.instance.currentLevelID].quest2 == string.Empty)
        {
            secondQuestCompleted = true;
        }
        for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
        {
            if (firstQuestCompleted == false && SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == this.quests[SparkleGameManager.instance.currentLevelID].quest1 && SparkleGameManager.instance.currentGameBlock.activeQuest[i].state == DialogQuest.QuestState.finish)
            {
                firstQuestCompleted = true;
            }
            if (secondQuestCompleted == false && SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == this.quests[SparkleGameManager.instance.currentLevelID].quest2 && SparkleGameManager.instance.currentGameBlock.activeQuest[i].state == DialogQuest.QuestState.finish)
            {
                secondQuestCompleted = true;
            }

            // Returns as soon as both are found, whatever their order in the list.
            if (secondQuestCompleted == true && firstQuestCompleted == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only in level 0 while a quest named "Tutorial: Genetics" is active. A finished or
    /// absent quest gives false.
    /// </summary>
    public bool TutorialGeneIsActve()
    {
        if (SparkleGameManager.instance.currentLevelID != 0)
        {
            return false;
        }
        for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
        {
            if (SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == "Tutorial: Genetics" && SparkleGameManager.instance.currentGameBlock.activeQuest[i].state == QuestState.active)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same check as TutorialGeneIsActve, for a quest named "Tutorial: Skills".
    /// </summary>
    public bool TutorialUsedSkill()
    {
        if (SparkleGameManager.instance.currentLevelID != 0)
        {
            return false;
        }
        for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
        {
            if (SparkleGameManager.instance.currentGameBlock.activeQuest[i].name == "Tutorial: Skills" && SparkleGameManager.instance.currentGameBlock.activeQuest[i].state == QuestState.active)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stored on Quest entries. OnContinue sets finish, and LeveFinished counts it.
    /// </summary>
    public enum QuestState
    {
        active,
        finish
    }

    #endregion
}
