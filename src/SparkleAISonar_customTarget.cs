/*
 * Follows the player's position each frame and, once a collider tagged targetTag enters, keeps
 * aiming the look target at it and sets it as the passive collectable target.
 */
using UnityEngine;

public class SparkleAISonar_customTarget: MonoBehaviour 
{
	public SparklePlayer	player;
	public SparkleController controller;
	public string targetTag = string.Empty;
	
	Collider target;
	
	void Start ()
	{
        gameObject.layer = 19;
	}
	
	void Update () 
	{
        transform.position = player.transform.position;

        if(target)
        {
            player.passiveCollectableTarget = target.transform;

            controller.lookTarget.position = target.transform.position;
        }		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == targetTag)
		{
            this.target = other;
        }
	}
}
