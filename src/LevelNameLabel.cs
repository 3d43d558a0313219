/*
 * Sets the level name on the attached UILabel, showing nothing in tablet mode.
 */
using UnityEngine;

public class LevelNameLabel : MonoBehaviour {
	public UILabel label;
	public bool show;
	private float _timer;

	void Awake(){
		// Replaces any label assigned in the Inspector with this GameObject's own UILabel.
		label = GetComponent<UILabel> ();
	}

	public void UpdateLabel(string text){
		if (SparkleMobileInput.tabletModeEnable) {
			text = string.Empty;
		}
		label.text = text;
	}

}
