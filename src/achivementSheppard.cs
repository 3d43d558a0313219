using UnityEngine;

public class achivementSheppard : MonoBehaviour
{
	public void OnConversationEnd()
	{
		// Unlocks Sheppard only after dialog DWay2, when exactly three children remain.
		if (SparkleGameManager.instance.currentDialog == "DWay2" && transform.childCount == 3)
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Sheppard);
	}
}
