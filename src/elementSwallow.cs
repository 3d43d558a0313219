using UnityEngine;
using System.Collections;

/// <summary>
/// Blue skill: for skillPrepareTime seconds the owner may eat while still digesting.
/// </summary>
public class elementSwallow : SparkleSkill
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
		StartCoroutine(swallow());
	}

	IEnumerator swallow()
	{
		sparkle.isSwallowing = true;
		yield return new WaitForSeconds(skillPrepareTime);
		sparkle.isSwallowing = false;
		StartCooldown();
	}
}
