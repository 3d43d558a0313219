/*
 * Registers its own GameObject with the checker on Start and unregisters it when destroyed, except
 * on application quit or during loading, so only in-play destruction counts.
 */
using UnityEngine;

public class DS_startConversationOnDestroyTerminal : MonoBehaviour
{
	public DS_startConversationOnDestroy checker;
	bool isShuttingDown = false;
	
	void Start ()
	{
		checker.AddObject(this.gameObject);
	}

	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}
	
	void OnDestroy ()
	{
		if (!isShuttingDown && !SparkleGameManager.instance.isLoading && checker != null)
		{
			checker.RemoveObject(this.gameObject);
		}
	}

	void OnDisable ()
	{
		return;
	}
}
