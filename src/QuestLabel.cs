/*
 * Groups one quest entry's labels and sprites and shows or hides the entry by toggling its
 * GameObject.
 */
using UnityEngine;

public class QuestLabel : MonoBehaviour {
	
	public UILabel questLabel;
	public UILabel queststate;
	public UISprite succesSprite;
	public UISprite emptySprite;
    public UISprite separator;

    public bool IsActive()
	{
		// Stays false after Activate while any parent object is inactive.
		return gameObject.activeInHierarchy;
	}
	
	public void Activate()
	{
		gameObject.SetActive (true);
	}
	
	public void Diseable()
	{
		gameObject.SetActive (false);
	}
}
