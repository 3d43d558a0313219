/*
 * When this object is disabled or destroyed, activates each listed rigidbody with a random push
 * and plays an optional sound. Nothing happens during loading, on quit, or when onDisable is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class explodingElementBonus : MonoBehaviour
{
	GameObject root;
	public List<Rigidbody> elements = new List<Rigidbody>();
	public bool onEnable;
	public bool onDisable = true;

	bool isShuttingDown = false;

	public AudioClip spawnSFX;
	
	void Start()
	{
		root = SparkleGameManager.Scene;
	}

	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}
	
	void OnDisable ()
	{
		Explode();
	}

	void OnDestroy()
	{
		Explode();
	}

	public void Explode()
	{
		if (SparkleGameManager.instance.isLoading || !onDisable || isShuttingDown)
			return;

		for (int i = 0; i < elements.Count; i++)
		{
			Rigidbody b = elements[i];
			b.gameObject.SetActive(true);
			b.AddForce(Random.rotation.eulerAngles * Random.Range(-2.0f, 2.0f));

		}
		if (spawnSFX)
		{
			soundPlayer.instance.playSound(spawnSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
		}
		// Marks the explosion done, so OnDestroy after OnDisable doesn't explode a second time.
		isShuttingDown = true;
	}
}
