/*
 * On Awake, if the first switch of the current game block is zero, resets the player to a fresh
 * tutorial state. It disables every SparkleSkill under the Player-tagged object, clears active
 * quests, zeroes level, experience, spent points and lifetime absorption for blue, red and green,
 * and sets the type to NonPlayer. layerObject is left alone here; tutorialSkillUsedChecker finds
 * this component later and activates it.
 */
using UnityEngine;

public class resetTutorial : MonoBehaviour {

	public GameObject layerObject;
	// Use this for initialization
	void Awake () {
		// Because this runs in Awake, the reset lands before the Start of components loaded with
		// it.
		if (SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[0].intValue == 0) {
			SparkleSkill[] skills = GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<SparkleSkill>();
			foreach (SparkleSkill skill in skills)
			{
				skill.enabled = false;
			}
			SparkleGameManager.instance.currentGameBlock.activeQuest.Clear();
			SparkleGameManager.instance.currentGameBlock.player.level = 0;
			SparkleGameManager.instance.currentGameBlock.player.usedLevels = 0;
			SparkleGameManager.instance.currentGameBlock.player._type = SparkleGame.sparkleType.NonPlayer;
			SparkleGameManager.instance.currentGameBlock.player.blueExperience = 0;
			SparkleGameManager.instance.currentGameBlock.player.redExperience = 0;
			SparkleGameManager.instance.currentGameBlock.player.greenExperience = 0;
			SparkleGameManager.instance.currentGameBlock.player.usedBluePoints = 0;
			SparkleGameManager.instance.currentGameBlock.player.usedRedPoints = 0;
			SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints = 0;
			SparkleGameManager.instance.currentGameBlock.player.lifeTimeAbsorption = 0;
			SparkleGameManager.instance.currentGameBlock.player.lifeTimeBlueAbsorption = 0;
			SparkleGameManager.instance.currentGameBlock.player.lifeTimeRedAbsorption = 0;
			SparkleGameManager.instance.currentGameBlock.player.lifeTimeGreenAbsorption = 0;
		}
	}
}
