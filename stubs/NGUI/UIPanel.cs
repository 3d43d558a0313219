// Stand-in for the NGUI UIPanel widget: plain working code, not NGUI's.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	public bool dontDisactiveOnFade;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public bool IsVisible()
	{
		return mAlpha > 0f && gameObject.activeInHierarchy;
	}
}
