using UnityEngine;

/// <summary>
/// Shows a world level button's unlocked or locked icon by whether the current game block has
/// unlocked levelID.
/// </summary>
public class updateWorldLevelButtonIcon : MonoBehaviour
{
	public int levelID;
	public GameObject unlockedIcon;
	public GameObject lockedIcon;

	void Start()
	{
		SparkleGameManager.instance.registerUWLBI(this);
		updateWorldLevelIcon();
	}

	public void updateWorldLevelIcon()
	{
		bool unlocked = SparkleGameManager.instance.currentGameBlock.unlockedLevels.Contains(levelID);

		// Buttons of an unloaded world map stay registered; their destroyed icons are skipped.
		if (unlockedIcon)
		{
			unlockedIcon.SetActive(unlocked);
		}
		if (lockedIcon)
		{
			lockedIcon.SetActive(!unlocked);
		}
	}
}
