/*
 * Tracks a list of registered objects and, once the last one is removed outside loading, starts a
 * named conversation and sends a "call" message with fireEvent, each only if set. Each removal
 * also pushes a quest update when a quest name is set and the game isn't paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class DS_startConversationOnDestroy : MonoBehaviour
{
	public string conversationName = string.Empty;
	public List<GameObject> obs = new List<GameObject>();
	public string fireEvent = string.Empty;
	bool used;
	public string questNameToUpdate = string.Empty;
	public int valueToUpdate = 1;

	public void AddObject(GameObject o)
	{
		obs.Add(o);
	}
	
	public void RemoveObject(GameObject o)
	{
		obs.Remove(o);
		check();
        if (questNameToUpdate != string.Empty && !SparkleGameManager.instance.isGamePaused)
        {
            SparkleQuestManager.instance.updateQuest(questNameToUpdate, valueToUpdate);
        }
    }

	void check ()
	{
		if (SparkleGameManager.instance.isLoading)
			return;

		if (obs.Count == 0 && !used)
		{
			// Set before anything fires, so later removals, such as an object added back and
			// removed again, never trigger a second time.
			used = true;
			if (conversationName != string.Empty)
			{
				SparkleGame.Utilities.startConversation(conversationName);
			}
			if (fireEvent != string.Empty)
			{
				gameObject.SendMessage("call", fireEvent, SendMessageOptions.DontRequireReceiver);
            }
		}
	}
}
