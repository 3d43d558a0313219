// Stand-in for the NGUI UIToggle and UISlider widgets: plain working code, not NGUI's.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;

	public void Set(bool state)
	{
		value = state;
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
