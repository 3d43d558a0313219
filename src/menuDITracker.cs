/*
 * Holds the last object passed to setMenuSelection, so the controller menu code can restore it as
 * the selection.
 */
using UnityEngine;

public class menuDITracker : MonoBehaviour {

	public GameObject menuSelection;
	public void setMenuSelection (GameObject o)
	{
		menuSelection = o;
	}	
}
