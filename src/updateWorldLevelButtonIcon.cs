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

	void OnDestroy()
	{
		if (SparkleGameManager.instance)
		{
			SparkleGameManager.instance.uwlbi.Remove(this);
		}
	}

	public void updateWorldLevelIcon()
	{
		bool unlocked = SparkleGameManager.instance.currentGameBlock.unlockedLevels.Contains(levelID);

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
