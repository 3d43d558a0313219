/*
 * Registers itself with a SparklePlayer through reportToPlayer, then every two seconds checks
 * whether it has drifted more than one unit from its starting local position. Once it has, it
 * re-enables its collectable's collider, moves under HPOStunSwitcher.Scene and disables itself;
 * OnDisable then stops the check and, unless a level is loading, removes it from the player's
 * list.
 */
using UnityEngine;
using System.Collections;

public class SparkleHPObject : MonoBehaviour {
		
	SparklePlayer player;
	Vector3 startLocal;
	bool started;

	SparkleCollectable collect;

	public void reportToPlayer(SparklePlayer _player){
		player = _player;
		player.addHPO(transform);
	}


	void Start()
	{
		collect = GetComponent<SparkleCollectable>();
		startLocal = transform.localPosition;
		StartCoroutine("CheckHPO");
		started = true;

	}


	IEnumerator CheckHPO() 
	{
		while(true)
		{
			yield return new WaitForSeconds(2.0f);

			if(Vector3.Distance(startLocal, transform.localPosition) > 1.0f)
			{
				if(!collect)
				{
					collect = GetComponent<SparkleCollectable>();
				}

				if(collect && collect.collectableCollider && !collect.collectableCollider.enabled)
				{
					collect.collectableCollider.enabled = true;
				}



				transform.SetParent(HPOStunSwitcher.Scene);
				enabled = false;
			}

		}


	}

	void OnEnable(){
		// This skips the first enable, which Start already covers with its own coroutine.
		if (started) {
			StartCoroutine("CheckHPO");
		}
	}
	
	public void OnDisable () {
				
		StopCoroutine ("CheckHPO");

		if(!Application.isLoadingLevel)
			if(player!=null)
                player.removeHPO(transform);
	}
}
