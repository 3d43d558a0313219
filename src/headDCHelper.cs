/*
 * Follows headToTrack each frame and records mouse hover over its collider in isHeadHovered,
 * exposed through a static instance set in Start.
 */
using UnityEngine;
 
public class headDCHelper : MonoBehaviour
{
	public static headDCHelper instance;
	public bool isHeadHovered;
	public Transform headToTrack;

	void Start () 
	{
		instance = this;
	}

	void Update ()
	{
		transform.position = headToTrack.position;
	}

	void OnMouseEnter ()
	{
		isHeadHovered = true;
	}

	void OnMouseExit ()
	{
		isHeadHovered = false;
    }
}
