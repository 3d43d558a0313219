/*
 * Exposes one shared gameData through instance; each Awake replaces it.
 */
using UnityEngine;

public class SparkleData : MonoBehaviour {

	public static SparkleData instance;

	public SparkleGame.gameData data = new SparkleGame.gameData();

	void Awake () {
		instance = this;
	}
}
