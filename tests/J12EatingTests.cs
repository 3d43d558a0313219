/*
 * Exercises eating elements. Each test starts a game and builds trigger colliders that carry a
 * SparkleCollectable element index at the controller's position. It then delivers OnTriggerStay to
 * the sparkle by message and advances one engine frame. The assertions read experience, level,
 * tail chains, sound channels, pooled effects, achievements, the saved slot and HUD labels, and
 * each test ends by checking the host is clean. Time between meals is advanced with
 * Engine.RunSeconds, since the sparkle refuses a second meal while it digests.
 */
using SparkleGame;
using UnityEngine;
using Xunit;

public class J12EatingTests
{
	// An element as a level holds it: elementIndex counts the data's elements from 1.
	static Collider Element(int index)
	{
		GameObject e = new GameObject("Element");
		// The element sits on the controller so it overlaps the creature, and the trailing frame
		// lets the new components run before the element is touched.
		e.transform.position = CreatureGame.controller.transform.position;
		SphereCollider c = e.AddComponent<SphereCollider>();
		c.isTrigger = true;
		e.AddComponent<SparkleCollectable>().elementIndex = index;
		Engine.Frame();
		return c;
	}

	static void Touch(Collider element)
	{
		// The message stands in for the physics callback, and the frame after it lets the eating
		// settle before assertions read state.
		CreatureGame.sparkle.SendMessage("OnTriggerStay", element);
		Engine.Frame();
	}

	[Fact]
	public void J12_EatingGivesExperienceAndAtTheCurveTheLevelRises()
	{
		CreatureGame.Start();
		Player p = CreatureGame.sparkle.player;
		// Set so the single red meal below lands on the level curve: the asserts expect level 1, a
		// second tail chain and a level-up sound.
		p.lifeTimeRedAbsorption = 19;
		SparkleTail tail = CreatureGame.controller.GetComponent<SparkleTail>();

		Collider red = Element(1);
		Touch(red);

		// A destroyed Unity object converts to false, so this checks the element was eaten and
		// destroyed.
		Assert.False(red);
		Assert.Equal(1, p.redExperience);
		Assert.Equal(1, p.level);
		Assert.Equal(2, tail.chains.Count);
		Assert.Equal("plainTail(Clone)", tail.chains[1].name);
		Assert.Contains(soundPlayer.instance.channels, c => c.clip == SparkleData.instance.data.levelUpSFX);
		Assert.Contains(ObjectPooler.Instance.levelUP, e => e.gameObject.activeSelf);
		Assert.True(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[0].unlocked);
		// The slot is read back through JsonUtility, so the level-up must already have been saved
		// by this point.
		Assert.Equal(1, JsonUtility.FromJson<saveGameBlock>(PlayerPrefs.GetString("Slot_0")).player.level);
		Assert.Equal("1", GameObject.Find("HUD_leftGenesToAdd").GetComponent<UILabel>().text);
		TestHost.AssertClean();
	}

	[Fact]
	public void DigestionHoldsTheNextMeal_LimitlessElementsHoldItBriefly()
	{
		CreatureGame.Start();
		Player p = CreatureGame.sparkle.player;

		// A green meal starts digestion, so the blue touched right after it is refused and stays
		// in the scene.
		Touch(Element(2));
		Collider blue = Element(3);
		Touch(blue);
		Assert.True(blue);
		Assert.Equal(0, p.blueExperience);

		// After 0.6 s the same blue element is accepted and gives one blue point.
		Engine.RunSeconds(0.6f);
		Touch(blue);
		Assert.False(blue);
		Assert.Equal(1, p.blueExperience);

		Engine.RunSeconds(0.6f);
		// Index 5 gives red experience, and a second one only 0.1 s later is also eaten, so it
		// holds digestion only briefly.
		Touch(Element(5));
		Assert.Equal(1, p.redExperience);
		Engine.RunSeconds(0.1f);
		Touch(Element(5));
		Assert.Equal(2, p.redExperience);
		TestHost.AssertClean();
	}

	[Fact]
	public void OneLevelPerMeal_NoLevelPast50_EggsGiveNoExperience()
	{
		CreatureGame.Start();
		Player p = CreatureGame.sparkle.player;

		// With 200 green absorbed, the asserts expect only one level from this meal.
		p.lifeTimeGreenAbsorption = 200;
		Touch(Element(2));
		Assert.Equal(1, p.level);

		Engine.RunSeconds(0.6f);
		// At level 50 the level stays put even with a large lifetime total.
		p.level = 50;
		p.lifeTimeGreenAbsorption = 5000;
		Touch(Element(2));
		Assert.Equal(50, p.level);

		Engine.RunSeconds(0.6f);
		Collider egg = Element(4);
		Touch(egg);
		Assert.False(egg);
		// The egg (index 4) still counts toward the lifetime total, 5000 + 1 = 5001, while colour
		// experience stays at the two green meals.
		Assert.Equal(5001, p.lifeTimeAbsorption);
		Assert.Equal(new[] { 0, 2, 0 }, new[] { p.redExperience, p.greenExperience, p.blueExperience });
		// The egg still restarts the digestion counter, which is expected between 0.4 and the
		// player's absorptionDelay.
		Assert.InRange(CreatureGame.sparkle.absorbCounter, 0.4f, p.stats.absorptionDelay);
		TestHost.AssertClean();
	}

	[Fact]
	public void TheTailTakesTheHighestSetTheLevelReaches()
	{
		CreatureGame.Start();
		Player p = CreatureGame.sparkle.player;
		// The green and the blue pieces become red sets from level 10 and from level 5.
		SparkleData.instance.data.segmentSets[2]._sparkeType = sparkleType.Red;
		SparkleData.instance.data.segmentSets[2].requiredLevel = 10;
		SparkleData.instance.data.segmentSets[3]._sparkeType = sparkleType.Red;
		SparkleData.instance.data.segmentSets[3].requiredLevel = 5;
		// A red player at 11 with 239 red absorbed reaches 12, so both altered sets qualify; the
		// asserts expect greenTail, the set with the higher required level.
		p._type = sparkleType.Red;
		p.level = 11;
		p.lifeTimeRedAbsorption = 239;
		Touch(Element(1));
		Assert.Equal(12, p.level);
		SparkleTail tail = CreatureGame.controller.GetComponent<SparkleTail>();
		Assert.Equal("greenTail(Clone)", tail.chains[1].name);
		TestHost.AssertClean();
	}

	[Fact]
	public void AMissingPrefabAskedForTwiceIsNullBothTimes()
	{
		TestHost.Reset();
		// The repeat call checks that a failed lookup leaves nothing behind that would make the
		// second lookup return non-null.
		Assert.Null(PrefabHolder.GetPrefab("none", "ChainPawns/"));
		Assert.Null(PrefabHolder.GetPrefab("none", "ChainPawns/"));
	}
}
