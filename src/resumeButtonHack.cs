using UnityEngine;

public class resumeButtonHack : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		// Registers the button with the game manager before hiding it, since a hidden object
		// cannot be found later.
		SparkleGameManager.instance.resumeButton = gameObject;
		gameObject.SetActive(false);
	}
}
