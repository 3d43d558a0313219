/*
 * Points three radar arrows, red, green and blue, at the nearest registered object of that colour
 * on the current player's layer. Objects are filed by tag into one list per layer. initRadar
 * empties all lists and restarts the run loop. After a one-second wait, run sets isReady; then
 * once per frame it measures from this object's position, turns each arrow toward its nearest live
 * target, and shrinks the arrow to zero scale when there is none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SparkleRadar : MonoBehaviour
{
public static SparkleRadar instance;
public Transform redRadar, blueRadar, greenRadar;
public bool isReady;
/// <summary>
/// The outer index is the layer; Start creates 21 lists, so layers 0 to 20 are valid and any other
/// index throws.
/// </summary>
List<List<GameObject>> redElements = new List<List<GameObject>>();
List<List<GameObject>> blueElements = new List<List<GameObject>>();
List<List<GameObject>> greenElements = new List<List<GameObject>>();

	void Start()
	{
		instance = this;

        for( int i = 0 ; i <= 20 ; i ++ )
        {
        	redElements.Add( new List<GameObject>() );
        	greenElements.Add( new List<GameObject>() );
        	blueElements.Add( new List<GameObject>() );
		}

	}

	public void initRadar()
	{
		isReady = false;

		// Stopping by name only affects coroutines started by name, which is why run is also
		// started by string; repeated calls therefore never leave two loops running.
		StopCoroutine( "run" );

		for( int i = 0 ; i < redElements.Count ; i ++ )
        {
        	redElements[i].Clear();
        }

        for( int i = 0 ; i < greenElements.Count ; i ++ )
        {
        	greenElements[i].Clear();
        }

        for( int i = 0 ; i < blueElements.Count ; i ++ )
        {
        	blueElements[i].Clear();
        }
		
		StartCoroutine( "run" );
	}

public void registerElement( GameObject o , int layer )
{
	// add
	if( o.tag == "redElement" && !redElements[layer].Contains( o ) )
	{
		redElements[layer].Add( o );
	}
	else
	if( o.tag == "greenElement" && !greenElements[layer].Contains( o ) )
	{
		greenElements[layer].Add( o );
	}
	else
	if( o.tag == "blueElement" && !blueElements[layer].Contains( o ) )
	{
		blueElements[layer].Add( o );
	}
	else
	if( Debugger.Verbose )
    {
	    Debug.LogWarning( "Registering wrong element for radar!" );
    }
}

public void unregisterElement( GameObject o , int layer )
{
	if( o.tag == "redElement" )
	{
		redElements[layer].Remove(o);
	}
	else
	if( o.tag == "greenElement" )
	{
		greenElements[layer].Remove(o);
	}
	else
	if( o.tag == "blueElement" )
	{
		blueElements[layer].Remove(o);
	}
	else
	if( Debugger.Verbose )
    {
	    Debug.LogWarning( "Registering wrong element for radar!" );
    }
}



IEnumerator run()
{


	yield return new WaitForSeconds(1);

	isReady = true;

	Debug.Log( "Radar ready." );

	float distance = 0;
	int nearestIndex = 0;

	while( true )
	{
	    // Infinity remains when the list is empty or every entry is destroyed, since Unity's null
	    // test also skips destroyed objects.
	    distance = float.PositiveInfinity;

	    int playerLayer = SparkleController.currentPlayer.currentLayer;

		for( int i = 0 ; i < redElements[playerLayer].Count ; i ++ )
		{
			GameObject target = redElements[playerLayer][i];

			if( target != null )
			{
				// Distance is measured from the radar's own transform, not from the player.
				float currentDistance = Vector3.Distance( transform.position , target.transform.position  );

				if( currentDistance < distance )
				{
					distance = currentDistance;
					nearestIndex = redElements[playerLayer].IndexOf( target );
				}
			}

		}

		// For targets 4 and 2 units away, distance ends at 2 with nearestIndex 1, so the arrow is
		// shown and turned toward the second entry.
		if( distance != float.PositiveInfinity )
		{
			if( redRadar.localScale == Vector3.zero )
			{
				redRadar.localScale = Vector3.one;
			}
			redRadar.LookAt( redElements[playerLayer][nearestIndex].transform );			
		}
		else
		{
			redRadar.localScale = Vector3.zero;
		}

		distance = float.PositiveInfinity;
	    // Reset so the green scan does not reuse red results.
	    nearestIndex = 0;

		for( int i = 0 ; i < greenElements[playerLayer].Count ; i ++ )
		{
			GameObject target = greenElements[playerLayer][i];

			if( target != null )
			{
				float currentDistance = Vector3.Distance( transform.position , target.transform.position  );

				if( currentDistance < distance )
				{
					distance = currentDistance;
					nearestIndex = greenElements[playerLayer].IndexOf( target );
				}
			}

		}

		if( distance != float.PositiveInfinity )
		{
			if( greenRadar.localScale == Vector3.zero )
			{
				greenRadar.localScale = Vector3.one;
			}
			greenRadar.LookAt( greenElements[playerLayer][nearestIndex].transform );			
		}
		else
		{
			greenRadar.localScale = Vector3.zero;
		}

		distance = float.PositiveInfinity;
	    nearestIndex = 0;

		for( int i = 0 ; i < blueElements[playerLayer].Count ; i ++ )
		{
			GameObject target = blueElements[playerLayer][i];

			if( target != null )
			{
				float currentDistance = Vector3.Distance( transform.position , target.transform.position  );

				if( currentDistance < distance )
				{
					distance = currentDistance;
					nearestIndex = blueElements[playerLayer].IndexOf( target );
				}
			}

		}

		if( distance != float.PositiveInfinity )
		{
			if( blueRadar.localScale == Vector3.zero )
			{
				blueRadar.localScale = Vector3.one;
			}
			blueRadar.LookAt( blueElements[playerLayer][nearestIndex].transform );			
		}
		else
		{
			blueRadar.localScale = Vector3.zero;
		}
		
		yield return null;

	}
}




}
