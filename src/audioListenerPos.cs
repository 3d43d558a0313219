/*
 * Keeps this object at the current player's position each frame and does nothing while there is no
 * player.
 */
using UnityEngine;

public class audioListenerPos : MonoBehaviour
{
	void Update () {
		if (SparkleController.currentPlayer != null)
			transform.position = SparkleController.currentPlayer.transform.position;
	}
}
