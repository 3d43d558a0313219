// Stand-in for the NGUI UIScrollView and UIAnchor widgets: plain working code, not NGUI's.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	// Moves the content up by delta (down when negative).
	public void Scroll(float delta)
	{
		transform.localPosition = transform.localPosition + new Vector3(0f, delta, 0f);
	}
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
}
