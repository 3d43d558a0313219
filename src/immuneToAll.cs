using UnityEngine;
using System.Collections;

/// <summary>
/// Green skill: for skillPrepareTime seconds the owner takes no damage.
/// </summary>
public class immuneToAll : SparkleSkill
{
	SparklePlayer sparkle;

	void Start()
	{
		sparkle = GetComponent<SparklePlayer>();
	}

	public override void executeSkill()
	{
		// SendMessage reaches disabled skills too; only the one checkSkills enabled acts.
		if (!enabled || !allowUseSkill)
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
