/*
 * Sways a chain of transforms by adding a sine wave to each one's rest rotation in LateUpdate,
 * after animation has run. Each segment's phase lags the previous one by sinOffset, so the wave
 * travels along the chain.
 */
using UnityEngine;
using System.Collections.Generic;

public class tentacleChain : MonoBehaviour {

	public bool affectX = true;
	public bool affectY = false;
	public bool affectZ = false;

	public float timeMultiplier = 0.1f;
	public float rotationStrength = 3f;
	public float sinOffset = 0.3f;
	public Vector3 rootOffset = new Vector3(0, 0, 0);

	List<Transform> segments = new List<Transform>();
	List<Quaternion> basicRotations = new List<Quaternion>();
	float time = 0f;
	
	// Use this for initialization
	void Start () {
		transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + rootOffset);
		// Includes this transform first, and the list is captured after rootOffset is applied, so
		// the root's rest pose includes the offset.
		Transform[] tempSegments = GetComponentsInChildren<Transform>();
		foreach (var seg in tempSegments)
		{
			segments.Add(seg);
			basicRotations.Add(seg.localRotation);
		}
	}
	
	void LateUpdate () {
	
		float localSin = 0;
		for (int i = 0; i < segments.Count; i++)
		{
			Transform seg = segments[i];
			// Resetting to the rest rotation first stops the added angles from piling up across
			// frames.
			seg.localRotation = basicRotations[segments.IndexOf(seg)];
			
			if (affectX)
				seg.localRotation = Quaternion.Euler(seg.localRotation.eulerAngles + new Vector3(Mathf.Sin(time+localSin) * rotationStrength, 0, 0));
			if (affectY)
				seg.localRotation = Quaternion.Euler(seg.localRotation.eulerAngles + new Vector3(0, Mathf.Sin(time+localSin) * rotationStrength, 0));
			if (affectZ)
				seg.localRotation = Quaternion.Euler(seg.localRotation.eulerAngles + new Vector3(0, 0, Mathf.Sin(time+localSin) * rotationStrength));
			// With sinOffset 0.3 the third segment uses sin(time + 0.6); with strength 3 it swings
			// ±3 degrees on each enabled axis.
			localSin += sinOffset;
		}
		time += Time.deltaTime * timeMultiplier;
	}
}
