using UnityEngine;

/// <summary>
/// The slot menu's name field and create button, reached through Instance.
/// </summary>
public class SlotMenu : MonoBehaviour
{
	public static SlotMenu Instance;

	public GameObject nameLabel;
	public GameObject createSlotButton;

	void Awake()
	{
		Instance = this;
	}
}
