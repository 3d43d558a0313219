using UnityEngine;
using System.Collections;

/// <summary>
/// Green skill: for skillPrepareTime seconds the owner takes no damage.
/// </summary>
public class immuneToAll : SparkleSkill
{
	SparklePlayer sparkle;

	// checkSkills may enable the skill and use it in the same frame, before a Start would run.
	void OnEnable()
	{
		sparkle = GetComponent<SparklePlayer>();
	}

	public override void executeSkill()
	{
		// SendMessage reaches disabled skills too; only the one checkSkills enabled acts. A pause
		// refuses the skill before the base would lock it.
		if (!enabled || !allowUseSkill || SparkleGameManager.instance.isPlayerPaused
		    || SparkleGameManager.instance.isWorldPaused || SparkleGameManager.instance.isGamePaused)
		{
			return;
		}

		base.executeSkill();
		StartCoroutine(immune());
	}

	IEnumerator immune()
	{
		sparkle.isUnderImmuneSkill = true;
		yield return new WaitForSeconds(skillPrepareTime);
		sparkle.isUnderImmuneSkill = false;
		StartCooldown();
	}
}
