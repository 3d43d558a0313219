using UnityEngine;

public class bindFXtoPlayer : MonoBehaviour
{
	void Start ()
	{
		transform.parent = SparkleController.currentPlayer.transform;
		// The player's forward vector is used as the local offset, about one unit from the
		// player's pivot.
		transform.localPosition = Vector3.zero + SparkleController.currentPlayer.transform.forward;
	}
}
