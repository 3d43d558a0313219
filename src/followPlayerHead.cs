/*
 * Keeps this object at the player's position plus offset, 25 units up by default, using the
 * transform captured once in Start.
 */
using UnityEngine;

public class followPlayerHead : MonoBehaviour
{
	Transform playerTransform;
	public Vector3 offset = new Vector3(0,25,0);

	void Start ()
	{
		playerTransform = SparkleController.currentPlayer.transform;
	}

	void Update ()
	{
		if (playerTransform)
		{
			transform.position = playerTransform.position + offset;
		}
	}
}
