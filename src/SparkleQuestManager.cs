/*
 * Drives two quest displays for the current game block. The on-screen log reuses QuestLogHolder
 * entries found under PanelGUI: CreateLogs stacks them once, initialize fills them with one
 * level's active quests, and updateQuest advances one entry's progress by matching its title. The
 * menu log lays out QuestLabel entries under QuestLog_scrollView on first use and fills them in
 * showMenuQuestLog, which also sets the static flag read by CanScroll. resetCurrentValues zeroes
 * ValueCurrent for active Dialogue System quests.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

public class SparkleQuestManager : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it is null until this object's Start has run.
	/// </summary>
	public static SparkleQuestManager instance;
    public QuestLogHolder[] logQuests;
    /// <summary>
    /// The level shown last; calling initialize with -1 reuses it.
    /// </summary>
    private int latestLVLID = -1;
    private GameObject panelRoot;
    public GameObject questLogPrefab;
    public GameObject questPrefab;
	public List<QuestLabel> questLabels= new List<QuestLabel>();
    
	GameObject questLogRoot;

	/// <summary>
	/// Set once InitRootAndLAbels has run; showMenuQuestLog calls it on first use.
	/// </summary>
	bool rootInitialize = false;

	//track calls
	bool init = false;
	
	List<GameObject> temporaryQuestLogEntries = new List<GameObject>();
	
    /// <summary>
    /// Static, so it is shared by every instance and read through CanScroll.
    /// </summary>
    static bool _canScroll = false;

	/// <summary>
	/// Needs at least one QuestLabel under QuestLog_scrollView, counting inactive ones. Each label
	/// is placed relative to the first, 150 units apart (offsets 0, -150 and -300 for the first
	/// three), and starts disabled.
	/// </summary>
	public void InitRootAndLAbels()
	{
        questLogRoot = GameObject.Find ("QuestLog_scrollView");//stupid workaround - i call the main scroll viewgame object 'scroll view'

        questLabels = new List<QuestLabel>(questLogRoot.GetComponentsInChildren<QuestLabel>(true));
		GameObject firstLabel = questLabels [0].gameObject;

		int yOffset = 0;

		for (int i = 0; i < questLabels.Count; i++) {
			
			QuestLabel ql = questLabels[i];
			
			ql.transform.localPosition = firstLabel.transform.localPosition + new Vector3(0,yOffset,0);
			
			yOffset -= 150;
			
			ql.Diseable();
		}

		rootInitialize = true;
	}
	

    void Start()
    {
		instance = this;
    }


    public void resetCurrentValues()
    {
        var names = QuestLog.GetAllQuests();
        foreach (string n in names)
        {
            QuestState state = QuestLog.GetQuestState(n);
            // Only quests in the Active state are reset.
            if (state == QuestState.Active)
            {
                DialogueLua.SetItemField(n, "ValueCurrent", 0);
            }
        }
    }

    /// <summary>
    /// Hides each holder and shifts its anchor 0.2 further down than the previous one, adding 0,
    /// -0.2 and -0.4 to the existing offsets. Because the offsets accumulate, initialize runs this
    /// only while init is false.
    /// </summary>
    public void CreateLogs()
    {
        logQuests = SparkleGameManager.PanelGUI.GetComponentsInChildren<QuestLogHolder>();
        float offset = 0;
        for (int i = 0; i < logQuests.Length; i++)
        {
            logQuests[i].transform.localScale = Vector3.one;
            logQuests[i].gameObject.SetActive(false);
            logQuests[i].anchor.relativeOffset.y += offset;
            logQuests[i].anchor.enabled = true;
            offset -= 0.2f;
        }
        init = true;
    }

    /// <summary>
    /// Passing -1 reuses the last level shown; any other value is remembered. If no level was ever
    /// given, the stored value stays -1, and the method warns and returns.
    /// </summary>
    public void initialize(int lvlID)
    {
        if (!init)
        {
            CreateLogs();
        }

        if (lvlID == -1)
        {
            lvlID = latestLVLID;
        }
        else
        {
            latestLVLID = lvlID;
        }

        if (lvlID < 0)
        {
            Debug.LogWarning("Wrong lvlID - can't display On Screen Quest Log!");
            return;
        }


        // Collects this level's quests from the current game block in list order.
        List<Quest> questList = new List<Quest>();

        for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.activeQuest.Count; i++)
        {
            if (SparkleGameManager.instance.currentGameBlock.activeQuest[i].levelID == lvlID)
            {
                questList.Add(SparkleGameManager.instance.currentGameBlock.activeQuest[i]);
            }
        }

        // Each holder is hidden first, so holders filled for a previous level do not stay visible.
        for (int i = 0; i < logQuests.Length; i++)
        {
            logQuests[i].gameObject.SetActive(false);
        }

        // Active quests fill holders in order; once the holders run out, the remaining quests are
        // not shown.
        int freeElement = 0;
        for (int i = 0; i < questList.Count; i++)
        {
            Quest quest = questList[i];

            if (quest.state == DialogQuest.QuestState.active)
            {
                if (freeElement >= logQuests.Length)
                {
                    break;
                }

                logQuests[freeElement].gameObject.SetActive(true);
                logQuests[freeElement].title.text = quest.name;
                logQuests[freeElement].quest = quest;

                // With a positive maxValue the line reads log, two spaces, then current / max,
                // e.g. Eat  2 / 5; otherwise it shows only the log. Dangerous Way is shown as
                // complete by setting its currentValue to maxValue, and Hidden Nutrients always
                // shows a max of 3.
                if (quest.maxValue > 0)
                {
                    logQuests[freeElement].text = quest.log;

                    if (quest.name == "Dangerous Way")
                    {
                        quest.currentValue = quest.maxValue;
                    }

                    logQuests[freeElement].current = quest.currentValue;
                    logQuests[freeElement].value = quest.maxValue;

                    if (quest.name == "Hidden Nutrients")
                        logQuests[freeElement].value = 3;

                    logQuests[freeElement].progress.text = logQuests[freeElement].text 
                        +"  "
                        + logQuests[freeElement].current 
                        + " / " 
                        + logQuests[freeElement].value;
                }
                else
                {
                    logQuests[freeElement].text = quest.log;
                    logQuests[freeElement].progress.text = logQuests[freeElement].text;
                }

                logQuests[freeElement].sprite.color = new Color(1, 1, 1, 1);

                // The questLog setting shows or hides the entry through its panel alpha while the
                // entry stays active.
                if (SparkleSettingsManager.instance.currentSettings.questLog)
                {
                    logQuests[freeElement].panel.alpha = 1;
                }
                else
                {
                    logQuests[freeElement].panel.alpha = 0;
                }

                freeElement++;
            }
        }
    }



	/// <summary>
	/// Matches holders by their title text; with duplicate titles the last match wins, hidden
	/// holders included. Adds value to the quest's currentValue. Reaching maxValue clamps the value
	/// and marks the quest finished without rewriting the progress text; below it, the text is
	/// refreshed when maxValue is positive. Example: 4 + 2 with a max of 5 becomes 5 and finished.
	/// </summary>
	public void updateQuest(string questName, int value)
    {
        QuestLogHolder currentQuest = null;
        for (int i = 0; i < logQuests.Length; i++)
        {
            if (logQuests[i].title.text == questName)
            {
                currentQuest = logQuests[i];

            }
        }



        if (currentQuest == null)
        {
            Debug.LogError("Quest not found");
            return;
        }

        currentQuest.quest.currentValue += value;
        if (currentQuest.quest.currentValue >= currentQuest.quest.maxValue)
        {
            currentQuest.quest.currentValue = currentQuest.quest.maxValue;
            currentQuest.quest.state = DialogQuest.QuestState.finish;
        }
        else
        {
            if (currentQuest.quest.maxValue > 0)
            {
                currentQuest.progress.text = currentQuest.text
                    + "  "
                    + currentQuest.quest.currentValue.ToString() 
                    + " / "
                    + currentQuest.quest.maxValue.ToString();
            }
        }
    }


	/// <summary>
	/// Lays out the labels on the first call. Active and finished quests from the whole block, not
	/// only the current level, fill the labels: finished ones are grey with the success sprite,
	/// active ones white with the empty sprite. Unused labels are disabled.
	/// </summary>
	public void showMenuQuestLog(int w){
		
		if (!rootInitialize)
			InitRootAndLAbels ();
        int freeElement = 0;
        // Walks newest first; quests beyond the number of labels are not shown.
        for (int i = SparkleGameManager.instance.currentGameBlock.activeQuest.Count - 1; i >= 0; i--)
        {
            Quest quest = SparkleGameManager.instance.currentGameBlock.activeQuest[i];

            DialogQuest.QuestState state = quest.state;

            if (state == DialogQuest.QuestState.active || state == DialogQuest.QuestState.finish)
            {
                if (freeElement >= questLabels.Count)
                {
                    break;
                }

                QuestLabel label = questLabels[freeElement];

                label.questLabel.text = quest.name;
                label.queststate.text = quest.description;

                if (state == DialogQuest.QuestState.finish)
                {
                    label.questLabel.color = Color.gray;
                    label.queststate.color = Color.gray;

                    label.succesSprite.color = new Color(1, 1, 1, 1);
                    label.emptySprite.color = new Color(1, 1, 1, 0);
                }
                else
                {
                    label.questLabel.color = Color.white;
                    label.queststate.color = Color.white;

                    label.succesSprite.color = new Color(1, 1, 1, 0);
                    label.emptySprite.color = new Color(1, 1, 1, 1);
                }


                label.separator.alpha = 0.5f;

                label.Activate();

                // A fourth label shown turns scrolling on.
                if (freeElement >= 3)
                {
                    ScrollVewSlider.ForceActivateScroll();
                }

                freeElement++;
            }
        }

        for (int i = freeElement; i < questLabels.Count; i++)
        {
            questLabels[i].Diseable();
        }

        // Three or more labels shown allow scrolling, which is one fewer than the count that
        // forces the scroll on above.
        if (freeElement >= 3)
        {
            _canScroll = true;
        }
        else
        {
            _canScroll = false;
        }
	}
    public static bool CanScroll()
    {
        return _canScroll;
    }
}
