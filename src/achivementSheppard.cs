using UnityEngine;

public class achivementSheppard : MonoBehaviour
{
	public void OnConversationEnd()
	{
		// Unlocks achievement 26 only after dialog DWay2, when exactly three children remain.
		if (SparkleGameManager.instance.currentDialog == "DWay2" && transform.childCount == 3)
			SparkleCommunityManager.instance.unlockAchivement(26);
	}
}
