/*
 * Static hook that, after a conversation ends, reads the states of four named quests from the
 * current game block. It unlocks an achievement for each pair of quests that are both finished.
 */
using UnityEngine;

public static class achivementsTunnelsMeduses
{
	public static void OnConversationEnd()
	{
		// Defaults to active, so a quest missing from activeQuest never counts as finished. If a
		// name appears twice, the later entry wins.
		DialogQuest.QuestState meduseNests = DialogQuest.QuestState.active;
		DialogQuest.QuestState rulesOfNature = DialogQuest.QuestState.active;
		DialogQuest.QuestState spikeyRivers = DialogQuest.QuestState.active;
		DialogQuest.QuestState riverTenants = DialogQuest.QuestState.active;
		foreach (Quest q in SparkleGameManager.instance.currentGameBlock.activeQuest)
		{
			switch (q.name)
			{
			case "Meduse Nests":
				meduseNests = q.state;
				break;
			case "Rules of Nature":
				rulesOfNature = q.state;
				break;
			case "Spikey Rivers":
				spikeyRivers = q.state;
				break;
			case "River Tenants":
				riverTenants = q.state;
				break;
			}
		}
		
		// Nests plus Rules of Nature give NestTraitor. Spikey Rivers plus River Tenants give
		// PerfectControl.
		if (meduseNests == DialogQuest.QuestState.finish && rulesOfNature == DialogQuest.QuestState.finish)
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.NestTraitor);
		
		if (spikeyRivers == DialogQuest.QuestState.finish && riverTenants == DialogQuest.QuestState.finish)
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.PerfectControl);
	}
}
