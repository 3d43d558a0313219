/*
 * Unpauses the game each time this object is enabled, including the first time.
 */
using UnityEngine;

public class unpauseOnEnable : MonoBehaviour {

	void OnEnable () {
		SparkleGameManager.instance.unpauseGame();
	}

}
