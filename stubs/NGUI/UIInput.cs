// Stand-in for the NGUI UIInput widget: plain working code, not NGUI's.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";

	// Editing starts when the input becomes the selected object.
	public void OnSelectEvent()
	{
		UICamera.selectedObject = gameObject;
	}
}
