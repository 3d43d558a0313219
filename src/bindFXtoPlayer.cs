using UnityEngine;

public class bindFXtoPlayer : MonoBehaviour
{
	void Start ()
	{
		transform.parent = SparkleController.currentPlayer.transform;
		// One unit along the player's own forward axis, in front of the player's pivot.
		transform.localPosition = new Vector3(0, 0, 1);
	}
}
