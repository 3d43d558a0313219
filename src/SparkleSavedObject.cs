/*
 * Its Start and Update are empty, so attaching it runs nothing.
 */
using UnityEngine;

public class SparkleSavedObject : MonoBehaviour
{

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
