/*
 * Fades out the passed-level window, both the panel found by that name and the manager's stored
 * PanelPassedLevel.
 */
using UnityEngine;

public class UI_tutorialFinishedOKButton : MonoBehaviour
{
    public void okey()
    {
        StartCoroutine(SparkleGame.Utilities.fadeOutWindow(GameObject.Find("Panel - PassedLevel").GetComponent<UIPanel>(), 3f));
        StartCoroutine(SparkleGame.Utilities.fadeOutWindow(SparkleGameManager.PanelPassedLevel, 3f));
    }
}
