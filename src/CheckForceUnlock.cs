/*
 * Waits two frames after start, then walks the '|'-separated quest lists attached to each level in
 * SparkleData. For each listed name it asks the Dialogue System quest log for the quest state.
 * When "River Tenants" has succeeded, it sets a block switch. If a second switch also holds 2, it
 * adds level 9 to the unlocked levels and refreshes each world level button icon.
 */
#region Using

using System.Collections;
using PixelCrushers.DialogueSystem;
using SparkleGame;
using UnityEngine;

#endregion


public class CheckForceUnlock : MonoBehaviour
{
    #region Methods

    /// <summary>
    /// Yielding 0 twice resumes this coroutine two frames later. That gives other objects' Awake
    /// and Start methods a chance to run before SparkleGameManager and SparkleData are read.
    /// </summary>
    private IEnumerator Start()
    {
        yield return 0;
        yield return 0;
        CheckQuests();
    }

    public void CheckQuests()
    {

        string allQuestNames = string.Empty;
        string allQuestLevelNames = string.Empty;
        foreach (var level in SparkleData.instance.data.levels)
        {
            // Appending the list plus '|' builds one combined list. For example, levels with "A|B"
            // and "C" give "A|B|C|".
            allQuestNames = allQuestNames + level.associatedQuests + '|';
            var quests = level.associatedQuests.Split('|');
            for (var i = 0; i < quests.Length; i++)
            {
                // One copy of the level's first name value is added per split quest, so levelNames
                // lines up entry for entry with names. An empty quest list still splits into one
                // empty entry and adds one name.
                allQuestLevelNames = allQuestLevelNames + level.info.Name.value[0] + '|';
            }
        }

        var names = allQuestNames.Split('|');
        var levelNames = allQuestLevelNames.Split('|');

        foreach (var questName in names)
        {
            if (questName == string.Empty)
            {
                // An empty entry is skipped. The trailing '|' always produces one, and so does
                // a level with no quests.
                continue;
            }

            var checkQuestState = QuestLog.GetQuestState(questName);
            if (checkQuestState == QuestState.Success && questName == "River Tenants")
            {
                // A name listed under several levels can trigger this more than once.
                // ForceUnlockLastLevel checks Contains before adding, so it never adds a
                // duplicate.
                ForceUnlockLastLevel();
            }
        }
    }

    public void ForceUnlockLastLevel()
    {
        Debug.Log("FORCE UNLOCK");
        // Switch 15 is written every time. Level 9 opens only once switch 16 is also 2.
        SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[5 + 10].intValue = 2;
        if (SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[5 + 11].intValue == 2)
        {
            if (!SparkleGameManager.instance.currentGameBlock.unlockedLevels.Contains(9))
                SparkleGameManager.instance.currentGameBlock.unlockedLevels.Add(9);
            // Every entry in uwlbi is refreshed after the unlocked list changes.
            foreach (var worldLevelButtonIcon in SparkleGameManager.instance.uwlbi)
            {
                worldLevelButtonIcon.updateWorldLevelIcon();
            }
        }
    }
    #endregion
}
