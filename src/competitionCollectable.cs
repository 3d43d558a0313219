/*
 * Empty component: Start and Update have no body.
 */
using UnityEngine;
 
public class competitionCollectable : MonoBehaviour {

	void Start ()
	{
		
	}
	
	void Update () {
	
	}
}
