using UnityEngine;
using System.Collections;

/// <summary>
/// Blue skill: for skillPrepareTime seconds the owner may eat while still digesting.
/// </summary>
public class elementSwallow : SparkleSkill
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
