/*
 * Rides on the player each frame and moves controller.lookTarget: toward the target plus a fixed
 * random offset while the player is more than 7 units away, or, with preferElements on, onto an
 * element collectable that stays in this object's trigger. Claiming a collectable sets
 * player.passiveCollectableTarget, which stops the distance steering from overriding it.
 */
using UnityEngine;

public class SparkleAISonar_follow : MonoBehaviour {

    public SparklePlayer player;
    public SparkleController controller;
    public Transform target;
    Vector3 randomOffset = Vector3.zero;

    public bool preferElements = false;

    void Start () {

        gameObject.layer = 19;

        if (!target)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }

        // Drawn once, up to 5 units on X and Z, so each instance aims at its own fixed point near
        // the target.
        randomOffset = new Vector3(Random.Range(-5f, 5f), 0f, Random.Range(-5f, 5f));  
    }

    void Update()
    {

        // Because this object sits on the player, d below is the player's distance to the target.
        transform.position = player.transform.position;

        float d = Vector3.Distance(transform.position, target.position);

         if (d > 7.0f)
         {
            if (!preferElements)
            {

                controller.lookTarget.position = target.position + randomOffset;
            }
             else if (preferElements && !player.passiveCollectableTarget)
            {
                controller.lookTarget.position = target.position + randomOffset;
            }
         }
    }

    void OnTriggerStay(Collider other)
    {
        if (!preferElements) { return; }

        if (player.isImmune && player.objectHP.Contains(other.transform))
        {
            return;
        }

        // A claim needs the player to be interested in elements and have no current target, so the
        // first matching collider seen wins.
        if (((other.tag == "redElement") && (player.isInterestInElements) && (player.passiveCollectableTarget == null)) ||
           ((other.tag == "blueElement") && (player.isInterestInElements) && (player.passiveCollectableTarget == null)) ||
           ((other.tag == "greenElement") && (player.isInterestInElements) && (player.passiveCollectableTarget == null)))
        {
            player.passiveCollectableTarget = other.transform;
            controller.lookTarget.position = other.transform.position;
        }
    }
}
