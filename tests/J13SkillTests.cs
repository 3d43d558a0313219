/*
 * Drives the creature's colour skills. Colour sets the player type and re-runs checkSkills so that
 * only that colour's skill component is enabled. Skills then fire either from two mouse clicks or
 * from SparkleGameManager.exeSkill(0). The tests read isSwallowing, isUnderImmuneSkill, velocity,
 * HP and the tail's tint to follow each skill through its active time and cooldown, and to check
 * that pausing blocks activation.
 */
using SparkleGame;
using UnityEngine;
using Xunit;

public class J13SkillTests
{
	static void Colour(sparkleType type)
	{
		CreatureGame.sparkle.player._type = type;
		// checkSkills is called after the type changes so the enabled skill components follow it.
		CreatureGame.sparkle.checkSkills();
	}

	[Fact]
	public void J13_ADoubleClickUsesTheColoursSkill_ItFlashesTheTailAndCoolsDown()
	{
		CreatureGame.Start();
		Colour(sparkleType.Blue);
		SparkleTail tail = CreatureGame.controller.GetComponent<SparkleTail>();
		Material tint = tail.chains[0].GetComponent<Renderer>().material;
		Color before = tint.GetColor("_TintColor");

		// Two clicks within half a second.
		UICamera.hoveredObject = null;
		for (int i = 0; i < 2; i++)
		{
			// Each click is a press frame followed by a release frame.
			Input.SetMouseButton(0, true);
			Engine.Frame();
			Input.SetMouseButton(0, false);
			Engine.Frame();
		}
		Assert.True(CreatureGame.sparkle.isSwallowing);
		Engine.RunSeconds(0.5f);
		Assert.NotEqual(before, tint.GetColor("_TintColor"));

		// Blue's skill is over by about 1.1 s, and a further 3.5 s returns the tint to its earlier
		// colour.
		Engine.RunSeconds(0.6f);
		Assert.False(CreatureGame.sparkle.isSwallowing);
		Engine.RunSeconds(3.5f);
		Assert.Equal(before, tint.GetColor("_TintColor"));
		TestHost.AssertClean();
	}

	[Fact]
	public void OnlyTheColoursSkillIsOn_RedBurstsAndGreenIsImmune()
	{
		CreatureGame.Start();
		SparklePlayer s = CreatureGame.sparkle;
		Assert.False(s.GetComponent<elementSwallow>().enabled || s.GetComponent<speedBurst>().enabled || s.GetComponent<immuneToAll>().enabled);

		Colour(sparkleType.Red);
		Assert.True(s.GetComponent<speedBurst>().enabled);
		Assert.False(s.GetComponent<elementSwallow>().enabled || s.GetComponent<immuneToAll>().enabled);
		SparkleGameManager.instance.exeSkill(0);
		Assert.False(s.isSwallowing || s.isUnderImmuneSkill);
		Engine.RunSeconds(0.3f);
		// The speed burst is expected to push velocity above the base stats speed.
		Assert.True(s.GetRigidbody.velocity.magnitude > s.player.stats.speed);

		Colour(sparkleType.Green);
		SparkleGameManager.instance.exeSkill(0);
		Assert.True(s.isUnderImmuneSkill);
		// Under immunity the 5 damage is ignored and HP stays at max.
		s.takeDamage(5);
		Assert.Equal(s.player.stats.maxHp, s.player.currentHp);
		TestHost.AssertClean();
	}

	[Fact]
	public void ASkillIsRefusedWhilePausedAndAgainDuringCooldown()
	{
		CreatureGame.Start();
		Colour(sparkleType.Blue);
		SparklePlayer s = CreatureGame.sparkle;

		CreatureGame.Pause(true);
		SparkleGameManager.instance.exeSkill(0);
		Engine.Frame();
		Assert.False(s.isSwallowing);

		CreatureGame.Pause(false);
		SparkleGameManager.instance.exeSkill(0);
		Assert.True(s.isSwallowing);
		// 1.2 s ends the swallow, an immediate retry is refused by the cooldown, and 3.2 s more
		// clears it.
		Engine.RunSeconds(1.2f);
		Assert.False(s.isSwallowing);

		SparkleGameManager.instance.exeSkill(0);
		Assert.False(s.isSwallowing);
		Engine.RunSeconds(3.2f);
		SparkleGameManager.instance.exeSkill(0);
		Assert.True(s.isSwallowing);
		TestHost.AssertClean();
	}
}
