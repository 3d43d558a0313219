/*
 * Tracks achievement progress for the current game block, syncs it with the platform layer and
 * shows unlock feedback. A startup coroutine copies platform-achieved states into local progress.
 * Progress updates clamp at 1 and unlock once, which raises a notification panel that Update fades
 * out. initializeAchivementsMenu builds a list by cloning one template row per achievement and
 * colouring rows by unlocked state. Progress and unlock flags live on SparkleGameManager's current
 * block list, while notification names and icons come from SparkleData.
 */
using UnityEngine;
using System.Collections;
using SparkleGame;
using System.Collections.Generic;

[System.Serializable]
public class uiAchivementObject
{
    public GameObject root;
    public UIAnchor anchor;

    public UILabel title;
    public UILabel description;

    public UISprite icon;
}

public class SparkleCommunityManager : MonoBehaviour
{
    public static SparkleCommunityManager instance;


    /// <summary>
    /// Template row found in the scene; clones are copied from it.
    /// </summary>
    uiAchivementObject firstAchivement;

    /// <summary>
    /// Rows in list order, so row i shows achievement i of the current block.
    /// </summary>
    List<uiAchivementObject> achivementObjects = new List<uiAchivementObject>();

	Transform achivementsRoot;

    public AudioClip unlockedSFX;

    UIPanel achivementNotificationPanel;
    UISprite achivementIcon;
    UILabel achivementName;

    // Use this for initialization
    void Start ()
    {
        // Set in Start, so instance is null until this Start has run.
        instance = this;
        StartCoroutine(CheckPlatformAchievements());
    }

    IEnumerator CheckPlatformAchievements()
    {
        while (true)
        {
            // Polls every frame until the game manager exists and the current block has
            // achievements, then syncs once and stops.
            if ((SparkleGameManager.instance != null) && (SparkleGameManager.instance.currentGameBlock.currentBlockAchivements.Count > 0))
            {

                Debug.Log("Updating achievements...");

                IPlatformAchievement[] achs = Platform.Current.GetAchievements();
                if (achs != null)
                {
                    foreach (IPlatformAchievement a in achs)
                    {
                        if (a.achieved)
                        {
                            // The platform type cast to int indexes the current block list; 100 is
                            // far above 1, so setAchivementProgress clamps it to 1 and unlocks.
                            setAchivementProgress((int)a.type, 100.0f);
                        }
                    }
                }

                yield break;
            }

            yield return 0;
        }

    }

    public void updateAchivementProgress(int ID, float p)
    {
        // Adds p as a fraction of 1: 0.4 plus 0.25 gives 0.65, reported as 65 of 100. The report
        // goes out on every call, even below completion.
        SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress += p;

        if (SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress >= 1.0f)
        {
            SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress = 1.0f;
            unlockAchivement(ID);
        }

        // The platform takes the total progress in hundredths.
        Platform.Current.ProgressAchievement((AchievementID)ID, (uint)Mathf.RoundToInt(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress * 100), 100);

    }

    public void setAchivementProgress(int ID, float p)
    {
        // Unlike updateAchivementProgress, this overwrites progress and sends nothing to the
        // platform.
        SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress = p;

        if (SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress >= 1.0f)
        {
            SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].progress = 1.0f;
            unlockAchivement(ID);
        }

    }

    public void unlockAchivement(int ID)
    {
        // The flag guard means repeated unlock calls show no second notification.
        if (!SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].unlocked)
        {
            SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[ID].unlocked = true;
            displayNotification(ID);
        }

    }

    public void displayNotification(int ID)
    {

        
        // Panel and child widgets are looked up by scene path on the first notification and reused
        // afterwards.
        if (!achivementNotificationPanel)
        {
            achivementNotificationPanel = GameObject.Find("Achivement_Notification").GetComponent<UIPanel>();
            achivementIcon = achivementNotificationPanel.transform.Find("Anchor/achivementIco")
											.GetComponent<UISprite>();

			achivementName = achivementNotificationPanel.transform.Find("Anchor/achivementName")
											.GetComponent<UILabel>();
        }

        // Falls back to the "noicon" sprite when no icon resource is set; the name shown is the
        // first entry of the name values.
        if (SparkleData.instance.data.achivements[ID].icoResource != string.Empty)
        {
            achivementIcon.spriteName = SparkleData.instance.data.achivements[ID].icoResource;
        }
        else
        {
			achivementIcon.spriteName = "noicon";
        }

        achivementName.text = SparkleData.instance.data.achivements[ID].info.Name.value[0];

        if (unlockedSFX)
        { 
            soundPlayer.instance.playSound(unlockedSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
        }

        // Full alpha shows the panel; Update fades it at 0.3 per second, so it is hidden after
        // about 3.3 seconds.
        achivementNotificationPanel.alpha = 1f;
    }

    void Update ()
    {
		if (achivementNotificationPanel)
		{
			if (achivementNotificationPanel.alpha>0f)
			{
				achivementNotificationPanel.alpha -= Time.deltaTime*0.3f;
			}
		}
	}

    public void initializeAchivementsMenu()
    {
        Debug.Log("Initializing achivements panel.");

        achivementsRoot = GameObject.Find("Achivements_scrollView").transform;

		firstAchivement = new uiAchivementObject ();

        GameObject fa = GameObject.Find("Window_achivement");

        firstAchivement.root = fa;
        firstAchivement.anchor = fa.GetComponentInChildren<UIAnchor>();

		firstAchivement.title = fa.transform.Find("Achivement_label").GetComponent<UILabel>();
		firstAchivement.description = fa.transform.Find("Achivement_description").GetComponent<UILabel>();

		firstAchivement.icon = fa.transform.Find("achivementSprite").GetComponent<UISprite>();

        achivementObjects.Add(firstAchivement);

        // Row count comes from SparkleData's achievement list, while the texts below come from the
        // current block's list.
        int n = SparkleData.instance.data.achivements.Count;

		float nextPos = -150.0f;

        // The template is row 0, so n - 1 clones are made; with n = 4 they sit 150, 300 and 450
        // units below it.
        for (int c = 0; c < n - 1; c++)
        {

            GameObject t = GameObject.Instantiate(firstAchivement.root, firstAchivement.root.transform.position, firstAchivement.root.transform.rotation);
            uiAchivementObject ac = new uiAchivementObject();

            ac.root = t;
            ac.anchor = t.GetComponentInChildren<UIAnchor>();

			ac.title = t.transform.Find("Achivement_label").GetComponent<UILabel>();
			ac.description = t.transform.Find("Achivement_description").GetComponent<UILabel>();

			ac.icon = t.transform.Find("achivementSprite").GetComponent<UISprite>();

			t.transform.parent = achivementsRoot;
			t.transform.localScale = Vector3.one;
			t.transform.localPosition = firstAchivement.root.transform.localPosition + new Vector3 (0f, nextPos, 0f);

            achivementObjects.Add(ac);

			nextPos -= 150f;

        }

        foreach (achivement a in SparkleGameManager.instance.currentGameBlock.currentBlockAchivements)
        {
            // IndexOf maps each achievement to the row at its list position.
            uiAchivementObject ac = achivementObjects[SparkleGameManager.instance.currentGameBlock.currentBlockAchivements.IndexOf(a)];

            ac.title.text = a.info.Name.value[0];
            ac.description.text = a.info.Description.value[0];

            if (a.unlocked)
            {

                ac.title.color = Color.white;
                ac.description.color = Color.white;

                if (a.icoResource != string.Empty)
                {
                    ac.icon.spriteName = a.icoResource;
                }
                else
                {
					ac.icon.spriteName = "noicon";
                }

                ac.icon.color = new Color(1f, 1f, 1f, 1f);

            }
            else
            {
                // Locked rows are grayed and show "noicon" at half alpha whatever their icon
                // resource.
                ac.title.color = Color.gray;
                ac.description.color = Color.gray;
				ac.icon.spriteName = "noicon";
                ac.icon.color = new Color(1f, 1f, 1f, 0.5f);
            }

        }

    }
}
