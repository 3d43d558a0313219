/*
 * Saves the UI camera's controller and mouse flags when the field is clicked, then opens the
 * input. When a string is entered, it restores those flags, reactivates InputManager, sets
 * timeScale back to 1 and writes the text into uiInput.
 */
using UnityEngine;

public class InputNotification : MonoBehaviour {
	public string fieldName;
	public UIInput uiInput;
	public GameObject inputField;
	
	private bool isInside;

	private bool saveUseController;
	private bool saveUseMouse;

	public void OnClick(){
		saveUseController = UICamera.eventHandler.useController;
		saveUseMouse = UICamera.eventHandler.useMouse;
		uiInput.OnSelectEvent();
		Debug.Log("--- OnClick: " + fieldName);
		isInside = true;
	}
	
	void onStringEntered(string strValue){
		isInside = false;
		// Assumes OnClick ran first; otherwise both saved flags are still false and both get
		// restored as false.
		UICamera.eventHandler.useController = saveUseController;
		UICamera.eventHandler.useMouse = saveUseMouse;
		if (InputManager.instance != null) InputManager.instance.gameObject.SetActive(true);
		Time.timeScale = 1;
		if (uiInput != null) uiInput.value = strValue;
		
		Debug.Log("onStringEntered");
	}

	public void MakeOutside(){
		isInside = false;	
		Debug.Log("MakeOutside: " + fieldName);
	}

}
