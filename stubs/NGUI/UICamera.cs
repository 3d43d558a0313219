// Stand-in for the NGUI UICamera event handler: plain working code, not NGUI's.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Controller,
	}

	static List<UICamera> mList = new List<UICamera>();
	static GameObject mSelected;

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static GameObject hoveredObject;

	public bool useMouse = true;
	public bool useController = true;

	// No event loop runs here, so the camera handling events is the first enabled one.
	public static UICamera eventHandler { get { return mList.Count > 0 ? mList[0] : null; } }
	public static UICamera current { get { return eventHandler; } }

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static bool IsHighlighted(GameObject go)
	{
		if (go == null) return false;
		if (hoveredObject == go) return true;
		return currentScheme == ControlScheme.Controller && mSelected == go;
	}

	public static void ClearSelection()
	{
		selectedObject = null;
	}

	// Host-side hook: forgets all static state between runs.
	public static void ResetStatic()
	{
		mList.Clear();
		mSelected = null;
		hoveredObject = null;
		currentScheme = ControlScheme.Mouse;
	}

	void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}
}
