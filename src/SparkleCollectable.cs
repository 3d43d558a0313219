/*
 * Sets up a collectable at runtime. It finds which depth band its height falls in and picks an
 * element type from SparkleData, either fixed or random. It spawns that element's pawn as a child
 * from a shared cache, takes the collider radius and tag from the element data, and registers with
 * SparkleRadar under that band. Enable and disable keep the radar registration in step after
 * setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(SphereCollider))]
public class SparkleCollectable : MonoBehaviour
{
    public int elementIndex;
    public Texture2D editorIcon;
    int layer;

    // fine rotation resources
    public bool rotate = true;
    public bool randomRotationAtStart = true;
    public Vector3 rotateSpeed = Vector3.one;

    SparkleCollectablePawn _pawn;
    public SphereCollider collectableCollider;
    [HideInInspector]
    public Vector3 startLocal;
    [HideInInspector]
    public SparkleHPObject hp;
    private static Transform _player;
    /// <summary>
    /// Static, so all collectables share one loaded prefab per resource name.
    /// </summary>
    private static Dictionary<string, GameObject> _pawns = new Dictionary<string, GameObject>(); 


    IEnumerator Start()
    {

        startLocal = transform.localPosition;
        hp = GetComponent<SparkleHPObject>();
        collectableCollider = GetComponent<SphereCollider>();

        // check the layer of a collectable
        if (transform.position.y >= -5f && transform.position.y <= 5f)
        {
            layer = 0;
        }
        else if (transform.position.y >= -30f && transform.position.y <= -20f)
        {
            layer = 1;
        }
        else if (transform.position.y >= -55f && transform.position.y <= -45f)
        {
            layer = 2;
        }
        else if (transform.position.y >= -80f && transform.position.y <= -70f)
        {
            layer = 3;
        }
        else if (transform.position.y >= -105f && transform.position.y <= -95f)
        {
            layer = 4;
        }
        else if (transform.position.y >= -130f && transform.position.y <= -120f)
        {
            layer = 5;
        }
        else if (transform.position.y >= -155f && transform.position.y <= -145f)
        {
            layer = 6;
        }
        else if (transform.position.y >= -180f && transform.position.y <= -170f)
        {
            layer = 7;
        }
        else if (transform.position.y >= -205f && transform.position.y <= -195f)
        {
            layer = 8;
        }
        else if (transform.position.y >= -230f && transform.position.y <= -220f)
        {
            layer = 9;
        }
        else if (transform.position.y >= -255f && transform.position.y <= -245f)
        {
            layer = 10;
        }
        else
        {
            Debug.LogWarning("Can't identify collectable layer!");
        }
    


        // A positive inspector value is 1-based and is shifted to a 0-based list index; 0 asks for
        // a random element.
        if (elementIndex > 0)
        {
            elementIndex--;
        }
        else
        {
            // Redraws until it hits an element marked canBeDrawn, waiting one frame between
            // misses.
            while (true)
			{
				elementIndex = Random.Range(0, SparkleData.instance.data.collectableElements.Count);
				
				if (SparkleData.instance.data.collectableElements[elementIndex].canBeDrawn) { break; }
				else {yield return null;}
			}
        }

        // The clone spawns at this object's pose and is then parented, so it moves and rotates
        // with the collectable.
        GameObject pawn = Instantiate(GetPawn(SparkleData.instance.data.collectableElements[elementIndex].pawnResourceName), transform.position, transform.rotation);

        _pawn = pawn.AddComponent<SparkleCollectablePawn>();
        pawn.transform.parent = transform;

        SphereCollider myCollider = (SphereCollider)gameObject.GetComponent<Collider>();
        myCollider.radius = SparkleData.instance.data.collectableElements[elementIndex].colliderRadius;

        // Trigger checks such as the sonar's element tags match on this tag.
        gameObject.tag = SparkleData.instance.data.collectableElements[elementIndex].tagName;

        // Registration runs in its own coroutine because the radar may not be ready yet.
        StartCoroutine(reg());

        if (rotate && randomRotationAtStart)
        {

            transform.rotation = Random.rotation;

        }
    }

    GameObject GetPawn(string name)
    {
        GameObject pawn = null;
        _pawns.TryGetValue(name, out pawn);
        if (!pawn)
        {
            // A miss loads the prefab from Resources and stores it, so later calls with the same
            // name skip the load.
            pawn = Resources.Load(SparkleData.instance.data.collectableElements[elementIndex].pawnResourceName, typeof(GameObject)) as GameObject;
            _pawns[name] = pawn;
            Debug.Log("Add " + name + " to dictionary");
        }
        return pawn;
    }

    IEnumerator reg()
    {

        while (true)
        {
            if (!SparkleRadar.instance.isReady)
            {
                yield return null;
            }

            if (SparkleRadar.instance.isReady)
            {
                SparkleRadar.instance.registerElement(gameObject, layer);
                break;
            }
        } 

        yield return null;
    }

    void OnEnable() {
        // Before Start has worked out the layer there is nothing to register; Start registers it.
        if (_pawn)
            SparkleRadar.instance.registerElement(gameObject, layer);
    }

    void OnDisable()
    {
        // Unregisters under the band worked out in Start.
        SparkleRadar.instance.unregisterElement(gameObject, layer);
    }

    public bool CollectableIsVisible()
    {
        return _pawn.PawnIsVisible();
    }

    public void Rotate()
    {
        if (rotate && _pawn.PawnIsVisible())
        {
            // Scaled by 20 and frame time, so rotateSpeed (1,1,1) turns 20 degrees per second on
            // each axis.
            transform.Rotate(rotateSpeed * Time.deltaTime * 20f);
        }
    }

    void OnDrawGizmos()
    {

    }

}
