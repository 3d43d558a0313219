/*
 * Calls SparkleQuestManager.initialize(-1) whenever OnConversationEnd is invoked on this
 * component.
 */
using UnityEngine;

public class updateQuestLogOnDialogEnd : MonoBehaviour {

	public void OnConversationEnd () {
		SparkleQuestManager.instance.initialize(-1);
	}
}
