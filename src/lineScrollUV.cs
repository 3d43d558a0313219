/*
 * Scrolls the line's main texture along u at scrollSpeed, taking the offset from total elapsed
 * time.
 */
using UnityEngine;

public class lineScrollUV : MonoBehaviour
{
	LineRenderer lr;
	public float scrollSpeed = .5f;

	void Start ()
	{
		lr = gameObject.GetComponent<LineRenderer>();
	}

	void Update ()
	{
		float offset = Time.time * scrollSpeed;
		lr.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
