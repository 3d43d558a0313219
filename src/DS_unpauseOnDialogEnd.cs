/*
 * Unpauses the game when a conversation ends: for any conversation if dialogueName is empty,
 * otherwise only when it matches the current dialog.
 */
using UnityEngine;

public class DS_unpauseOnDialogEnd : MonoBehaviour
{
	public string dialogueName = string.Empty;

	public void OnConversationEnd()
	{
		if (dialogueName == string.Empty)
		{
			SparkleGameManager.instance.unpauseGame();
		}
		else if (dialogueName == SparkleGameManager.instance.currentDialog)
		{
			SparkleGameManager.instance.unpauseGame();
		}
	}
}
