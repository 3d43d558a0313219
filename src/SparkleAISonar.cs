/*
 * Keeps a trigger sphere on the player and uses what enters it to steer the controller's look
 * target. An entering Player collider starts following while the player is aggressive, and an
 * element or egg becomes a stored collectable. Update calls GoToEggs after FollowPlayer, so a
 * stored collectable wins.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class SparkleAISonar : MonoBehaviour 
{
	public SparklePlayer		player;
	public SparkleController	controller;
	public bool					idleWhileCounting;
		
	private bool				_followPlayer;
	Collider 					collectable;
	
	void Start ()
	{
        gameObject.layer = 19;
	}
	
	void Update () 
	{
		transform.position = player.transform.position;
		
		if(_followPlayer)
		{
            FollowPlayer();
		}

        GoToEggs();
	}
	
	void OnTriggerEnter(Collider other)
	{
        if (player.isImmune && player.objectHP.Contains(other.transform))
        {
            return;
        }

            if (other.tag == "Player" && player.isAggressive)
            {
                _followPlayer = true;
            }

            if (player.isInterestInElements && player.passiveCollectableTarget == null)
            {
                // Because && binds tighter than ||, isInterestInEggs only gates the Egg tag; the
                // three element tags pass on their own.
                if (other.tag == "redElement" || other.tag == "blueElement" || other.tag == "greenElement" || other.tag == "Egg" && player.isInterestInEggs)
                {
                    this.collectable = other;
                }
            }
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player" && player.isAggressive)
		{
			_followPlayer = false;	
		}
	}
	
	private void FollowPlayer()
	{
		if(player.absorbCounter <= 0)
		{
            controller.lookTarget.position = SparkleController.currentPlayer.transform.position;
		}
		else
		{
			// While absorbCounter is positive, the target sits 10 units behind the current player
			// instead of on it.
			controller.lookTarget.position = SparkleController.currentPlayer.transform.position -  SparkleController.currentPlayer.transform.forward *10;
		}	
	}

    void GoToEggs()
    {
        // A destroyed collider also tests false here.
        if (!collectable)
        {
            return;
        }

        player.passiveCollectableTarget = collectable.transform;
        controller.lookTarget.position = collectable.transform.position;
    }	
}
