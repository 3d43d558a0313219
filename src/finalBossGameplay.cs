/*
 * Drives the final boss fight through stage strings passed to call. Stages 1 and 3 put a boss
 * controller onto a new path. Stage 2 swaps the swimming boss for the fight object, and stage 4
 * returns the second boss to demo control with its sonar on. END saves, unlocks an achievement and
 * resets the game. Strings other than these five do nothing.
 */
using UnityEngine;
using System.Collections;

public class finalBossGameplay : MonoBehaviour
{
	public SparklePlayer firstBossPlayer;
	public SparkleController firstBossController;
	public SparklePlayer secondBossPlayer;
	public SparkleController secondBossController;
	public GameObject secondBossSonarObject;
	public SparklePath secondPath;
	public SparklePath thirdPath;
	public GameObject bossSwim1;
	public GameObject bossFight1;
	public GameObject meduses;

	public void call(string stage)
	{
		if (stage == "1")
		{
			Debug.Log("Boss fight: stage 1");
			firstBossController.currentPath = secondPath;
			firstBossController.controllType = sparkleControllerType.Path;
			// Cleared together with the path change, as in stage 3.
			firstBossController.currentPoint = null;
		}

		if (stage == "2")
		{
			Debug.Log("Boss fight: stage 2");
			bossFight1.SetActive(true);
			bossSwim1.transform.position = new Vector3(0,2000,0);
			bossSwim1.SetActive(false);
			firstBossPlayer.removeHPO(bossSwim1.transform);
		}

		if (stage == "3")
		{
			Debug.Log("Boss fight: stage 3");
			secondBossController.controllType = sparkleControllerType.Path;
			secondBossController.currentPath = thirdPath;
			secondBossController.currentPoint = null;
			secondBossSonarObject.SetActive(false);
			meduses.SetActive(true);
		}

		if (stage == "4")
		{
			Debug.Log("Boss fight: stage 4");
			secondBossController.controllType = sparkleControllerType.Demo;
			secondBossSonarObject.SetActive(true);
		}

		if (stage == "END")
		{
			// Saves and unlocks LeviathansBadge before the fade, since the reset scene loads one
			// second later.
			SparkleGame.saveGameManager.saveCurrentGame();
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.LeviathansBadge);
			StartCoroutine(endGame());
		}
	}

	IEnumerator endGame()
	{
		// The white blink runs during the one-second wait before the reset scene loads.
		StartCoroutine(screenFader.instance.blinkScreen(Color.white, 1, 0));
		yield return new WaitForSeconds(1.0f);
		UnityEngine.SceneManagement.SceneManager.LoadScene("00_gameReset");
	}
	
	
}
