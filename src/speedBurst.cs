using UnityEngine;
using System.Collections;

/// <summary>
/// Red skill: for skillPrepareTime seconds the owner's rigidbody is pushed forward every physics
/// step.
/// </summary>
public class speedBurst : SparkleSkill
{
	public float burstForce = 200.0f;

	Rigidbody _rigidbody;
	bool bursting;

	// checkSkills may enable the skill and use it in the same frame, before a Start would run.
	void OnEnable()
	{
		_rigidbody = GetComponent<Rigidbody>();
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
		StartCoroutine(burst());
	}

	IEnumerator burst()
	{
		bursting = true;
		yield return new WaitForSeconds(skillPrepareTime);
		bursting = false;
		StartCooldown();
	}

	void FixedUpdate()
	{
		if (!bursting || SparkleGameManager.instance.isPlayerPaused)
		{
			return;
		}

		_rigidbody.AddForce(transform.forward * burstForce);
	}
}
