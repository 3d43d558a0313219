/*
 * When clicked, records this GameObject as the tracker's menuSelection, if a tracker is set.
 */
using UnityEngine;

public class reportMenuSelection : MonoBehaviour {
	public menuDITracker tracker;
	public void OnClick(){
		if(tracker){
			tracker.menuSelection = this.gameObject;
		}
	}
}
