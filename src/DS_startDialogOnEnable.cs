/*
 * Starts the named conversation every time this object becomes enabled.
 */
using UnityEngine;

public class DS_startDialogOnEnable : MonoBehaviour
{
	public string conversationName = string.Empty;

	void OnEnable()
	{
		SparkleGame.Utilities.startConversation(conversationName);
	}
}
