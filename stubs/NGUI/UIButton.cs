// Stand-in for the NGUI UIButton, UIButtonMessage and UIKeyNavigation widgets: plain working code, not NGUI's.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	string mNormalSprite;

	// Also shows the sprite on this object's UISprite, if it has one.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { if (enabled) Send(); }

	// Sends functionName to the target (this object when unset), with this object as argument.
	public void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIKeyNavigation : MonoBehaviour
{
	public GameObject onClick;

	// A click moves the selection to onClick, when set.
	void OnClick()
	{
		if (enabled && onClick != null) UICamera.selectedObject = onClick;
	}
}
