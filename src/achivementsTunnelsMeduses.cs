using UnityEngine;

public static class achivementsTunnelsMeduses
{
	public static void OnConversationEnd()
	{
		// A quest missing from activeQuest keeps the default active state. Each achievement
		// therefore needs both of its quests present and finished.
		DialogQuest.QuestState m = DialogQuest.QuestState.active;
		DialogQuest.QuestState n = DialogQuest.QuestState.active;
		DialogQuest.QuestState s = DialogQuest.QuestState.active;
		DialogQuest.QuestState r = DialogQuest.QuestState.active;
		foreach (Quest q in SparkleGameManager.instance.currentGameBlock.activeQuest)
		{
			switch (q.name)
			{
			case "Meduse Nests":
				m = q.state;
				break;
			case "Rules of Nature":
				n = q.state;
				break;
			case "Spikey Rivers":
				s = q.state;
				break;
			case "River Tenants":
				r = q.state;
				break;
			}
		}
		
		// Nests plus Rules of Nature give achievement 25. Spikey Rivers plus River Tenants give
		// 24.
		if (m == DialogQuest.QuestState.finish && n == DialogQuest.QuestState.finish)
			SparkleCommunityManager.instance.unlockAchivement(25);
		
		if (s == DialogQuest.QuestState.finish && r == DialogQuest.QuestState.finish)
			SparkleCommunityManager.instance.unlockAchivement(24);
	}
}
