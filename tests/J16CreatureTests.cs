/*
 * Tests creature combat and the level objects around it. Level resets the host and enters the
 * first level. It spawns an aggressive creature 40 units left of the player, with two
 * SparkleHPObject children and a sonar trigger under its root, runs the optional setup action and
 * then runs two frames. Tests send trigger and collision messages by hand in place of physics and
 * advance time. They check chasing, bites and their cooldown, damage rules, HP-object removal and
 * counters, freezers, the final boss stages and exploding bonuses.
 */
using System.Collections.Generic;
using SparkleGame;
using UnityEngine;
using Xunit;

public class J16CreatureTests
{
	/// <summary>
	/// Set by Level and read by every test; they hold the latest level's player and creature.
	/// </summary>
	static SparklePlayer human, enemy;

	// A new game on the first level, and under SCENE an aggressive creature 40 to the player's left
	// with two HP objects and its sonar.
	static void Level(System.Action more)
	{
		TestHost.Reset();
		TestHost.ToLevel();
		human = SparkleController.CurrentSparklePlayer;
		enemy = CreatureGame.Creature("Enemy", sparkleControllerType.AI_Aggressive, human.transform.position - new Vector3(40, 0, 0));
		GameObject root = enemy.transform.parent.gameObject;
		for (int i = 0; i < 2; i++)
			Scenes.Add<SparkleHPObject>("HPO" + i, root).transform.localPosition = new Vector3(2 - 4 * i, 0, 0);
		GameObject sonar = Scenes.Make("Sonar", root);
		sonar.AddComponent<SphereCollider>().isTrigger = true;
		SparkleAISonar s = sonar.AddComponent<SparkleAISonar>();
		s.player = enemy;
		s.controller = enemy.GetComponent<SparkleController>();
		// The setup runs before the two frames, so its components exist when the level starts
		// running.
		if (more != null)
			more();
		Engine.Run(2);
	}

	[Fact]
	public void J16_AnAggressiveCreatureChasesAndHitsThePlayer_ThePlayerHitsBack_ItDiesWithoutHPObjects()
	{
		Level(null);
		GameObject root = enemy.transform.parent.gameObject;
		Assert.True(enemy.isAggressive);
		// An aggressive AI is expected to run with the Demo control type once started.
		Assert.Equal(sparkleControllerType.Demo, enemy.GetComponent<SparkleController>().controllType);
		Assert.Equal(2, enemy.objectHP.Count);
		Assert.Equal(10, enemy.player.currentHp);
		// The starting state is ten HP, two HP objects and four tail chains.
		Assert.Equal(4, enemy.GetComponent<SparkleTail>().chains.Count);

		// The player swims into the sonar: the creature steers at it.
		root.transform.Find("Sonar").gameObject.SendMessage("OnTriggerEnter", human.GetComponent<SphereCollider>());
		float before = Vector3.Distance(enemy.transform.position, human.transform.position);
		Engine.RunSeconds(1.1f);
		Assert.True(Vector3.Distance(enemy.transform.position, human.transform.position) < before - 5);

		// It bites: attack 6 less defence 1, a red blink and a push.
		enemy.gameObject.SendMessage("OnCollisionEnter", new Collision(human.GetComponent<SphereCollider>()));
		Assert.Equal(5, human.player.currentHp);
		// Four frames let the push and the fader's red blink show.
		Engine.Run(4);
		Assert.NotEqual(Vector3.zero, human.GetComponent<Rigidbody>().velocity);
		Color blink = screenFader.instance.maskRenderer.material.GetColor("_TintColor");
		// A red blink has low green and visible alpha.
		Assert.True(blink.a > 0.1f && blink.g < 0.5f);

		// The player bites back: attack 1, the creature has no defence.
		human.gameObject.SendMessage("OnCollisionStay", new Collision(enemy.GetComponent<SphereCollider>()));
		// 10 - 1 = 9.
		Assert.Equal(9, enemy.player.currentHp);

		// One HP object is eaten, the other drifts away and is let go: the creature dies and fades.
		Object.Destroy(root.transform.Find("HPO0").gameObject);
		root.transform.Find("HPO1").localPosition = new Vector3(9, 0, 0);
		Engine.RunSeconds(2.1f);
		Assert.False(enemy.player.alive);
		Assert.True(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[22].unlocked);
		Assert.Equal("Achievement 22", GameObject.Find("achivementName").GetComponent<UILabel>().text);
		Assert.NotNull(GameObject.Find("FX_killingAI(Clone)"));
		Assert.True(enemy.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a < 1);
		Engine.RunSeconds(2);
		// Two more seconds and the whole root has been destroyed.
		Assert.False(root);
		TestHost.AssertClean();
	}

	[Fact]
	public void TakeDamageSubtractsDefence_ImmunityIgnoresIt()
	{
		Level(null);
		// With defence 1, a 6-point hit leaves 5.
		human.takeDamage(6);
		Assert.Equal(5, human.player.currentHp);
		// isUnderImmuneSkill and inviolableAI each block the hit on their own.
		human.isUnderImmuneSkill = true;
		human.takeDamage(6);
		Assert.Equal(5, human.player.currentHp);
		human.isUnderImmuneSkill = false;
		human.inviolableAI = true;
		human.takeDamage(6);
		Assert.Equal(5, human.player.currentHp);
		human.inviolableAI = false;
		// Immune: the damage counts as 0, and the defence above it gives no HP.
		human.isImmune = true;
		human.takeDamage(6);
		Assert.Equal(5, human.player.currentHp);
		// 20 is more than the creature's 10 HP, and it has no defence, so it dies.
		enemy.takeDamage(20);
		Assert.False(enemy.player.alive);
		TestHost.AssertClean();
	}

	[Fact]
	public void AnAggressiveCreatureWaitsItsCooldownBetweenBites_ItsShieldIsDownWhileItDigests()
	{
		GameObject shield = null;
		Level(() =>
		{
			// The switcher is added on the root with the HP objects' new colliders as its
			// collectables, and the shield renderer starts off.
			HPOStunSwitcher stun = enemy.transform.parent.gameObject.AddComponent<HPOStunSwitcher>();
			shield = new GameObject("Shield");
			stun.shieldRenderer = shield.AddComponent<MeshRenderer>();
			stun.shieldRenderer.enabled = false;
			foreach (SparkleHPObject h in enemy.transform.parent.GetComponentsInChildren<SparkleHPObject>())
				stun.collectables.Add(h.gameObject.AddComponent<SphereCollider>());
		});
		Collision bite = new Collision(human.GetComponent<SphereCollider>());
		SphereCollider hpCollider = GameObject.Find("HPO0").GetComponent<SphereCollider>();
		// Before any bite, after 1.1 s, the shield is on and the HP colliders are off.
		Engine.RunSeconds(1.1f);
		Assert.True(shield.GetComponent<MeshRenderer>().enabled);
		Assert.False(hpCollider.enabled);

		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		int bitten = human.player.currentHp;
		Engine.Frame();
		// The first bite turns the shield off and the HP colliders on. Bites at once and 0.5 s
		// later do no further damage.
		Assert.False(shield.GetComponent<MeshRenderer>().enabled);
		Assert.True(hpCollider.enabled);
		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		Engine.RunSeconds(0.5f);
		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		Assert.True(human.player.currentHp >= bitten);
		Engine.RunSeconds(0.6f);
		// By 1.1 s after the first bite the shield is back on and a bite lands again.
		Assert.True(shield.GetComponent<MeshRenderer>().enabled);
		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		Assert.True(human.player.currentHp < bitten);

		// No bite on a player under its immune skill, and none from a passive creature.
		Engine.RunSeconds(1.1f);
		int hp = human.player.currentHp;
		human.isUnderImmuneSkill = true;
		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		human.isUnderImmuneSkill = false;
		enemy.isAggressive = false;
		enemy.gameObject.SendMessage("OnCollisionEnter", bite);
		Assert.Equal(hp, human.player.currentHp);
		TestHost.AssertClean();
	}

	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Records each string passed to call so the test can count how often the counter fires.
		/// </summary>
		public List<string> calls = new List<string>();

		public void call(string s)
		{
			calls.Add(s);
		}
	}

	[Fact]
	public void RemovingHPObjectsKillsAtZeroButNotWhileFrozen_TheCounterFiresOnceAtItsTarget()
	{
		Receiver receiver = null;
		Level(() =>
		{
			receiver = new GameObject("Receiver").AddComponent<Receiver>();
			enemy.counter = enemy.gameObject.AddComponent<SparkleHPOCounter>();
			enemy.counter.HPOtargetValue = 1;
			enemy.counter.callObject = receiver.gameObject;
			enemy.counter.call = "open";
		});
		Transform a = GameObject.Find("HPO0").transform, b = GameObject.Find("HPO1").transform;
		enemy.isFreeze = true;
		// While frozen, removeHPO leaves both HP objects in place.
		enemy.removeHPO(a);
		Assert.Equal(2, enemy.objectHP.Count);
		enemy.isFreeze = false;
		// Removing a brings the count down to the target 1, so the counter calls open once;
		// removing b reaches zero and kills without a second call.
		enemy.removeHPO(a);
		Assert.True(enemy.player.alive);
		Assert.Equal(new[] { "open" }, receiver.calls);
		enemy.removeHPO(b);
		Assert.False(enemy.player.alive);
		Assert.Equal(new[] { "open" }, receiver.calls);
		TestHost.AssertClean();
	}

	[Fact]
	public void TheFreezerHidesItsOwnerUntilThePlayerComesAndHidesItAgainWhenItLeaves()
	{
		Freezer freezer = null;
		Level(() =>
		{
			freezer = new GameObject("Freezer").AddComponent<Freezer>();
			// It is placed under the creature's root during setup. Once the level runs, the
			// asserts expect it renamed after its owner, moved under SCENE and holding the owner
			// as its child.
			freezer.transform.parent = enemy.transform.parent;
		});
		GameObject owner = enemy.transform.parent.gameObject;
		Transform scene = GameObject.Find("SCENE").transform;
		Assert.Equal("Freezer (Enemy)", freezer.name);
		Assert.Same(scene, freezer.transform.parent);
		Assert.Same(freezer.transform, owner.transform.parent);
		// While hidden, the owner is inactive and the creature frozen, with its HP objects
		// untouched.
		Assert.False(owner.activeSelf);
		Assert.True(enemy.isFreeze);
		Assert.Equal(2, enemy.objectHP.Count);

		Collider player = human.GetComponent<SphereCollider>();
		// The player entering swaps the hierarchy back: the owner is active under SCENE, the
		// freezer sits under the creature and freeze is cleared.
		freezer.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.True(owner.activeSelf);
		Assert.Same(scene, owner.transform.parent);
		Assert.Same(enemy.transform, freezer.transform.parent);
		Assert.False(enemy.isFreeze);

		// Leaving hides the owner again without costing HP objects or life.
		freezer.gameObject.SendMessage("OnTriggerExit", player);
		Assert.False(owner.activeSelf);
		Assert.Same(freezer.transform, owner.transform.parent);
		Assert.Equal(2, enemy.objectHP.Count);
		Assert.True(enemy.player.alive);
		TestHost.AssertClean();
	}

	static SparklePath Path(string name, Vector3 at)
	{
		SparklePath path = new GameObject(name).AddComponent<SparklePath>();
		// The two points are 10 apart along x from at, added as children in order.
		for (int i = 0; i < 2; i++)
		{
			GameObject point = new GameObject("P" + i);
			point.transform.parent = path.transform;
			point.transform.position = at + new Vector3(10 * i, 0, 0);
		}
		return path;
	}

	[Fact]
	public void TheFinalBossSwitchesPathsAndFightersByStage_EndSavesAndResets()
	{
		finalBossGameplay boss = null;
		SparklePlayer second = null;
		GameObject fight = null, sonar = null, meduses = null;
		Level(() =>
		{
			// A second aggressive creature at z = 30. The boss is wired to both creatures, to two
			// paths, to HPO0 as the first swim object, to an inactive fight object and inactive
			// medusas, and to a sonar.
			second = CreatureGame.Creature("Boss2", sparkleControllerType.AI_Aggressive, new Vector3(0, 0, 30));
			boss = new GameObject("BossFight").AddComponent<finalBossGameplay>();
			boss.firstBossPlayer = enemy;
			boss.firstBossController = enemy.GetComponent<SparkleController>();
			boss.secondBossPlayer = second;
			boss.secondBossController = second.GetComponent<SparkleController>();
			boss.secondPath = Path("Path2", new Vector3(40, 0, 0));
			boss.thirdPath = Path("Path3", new Vector3(0, 0, 60));
			boss.bossSwim1 = GameObject.Find("HPO0");
			boss.bossFight1 = fight = new GameObject("Fight1");
			fight.SetActive(false);
			boss.secondBossSonarObject = sonar = new GameObject("Sonar2");
			boss.meduses = meduses = new GameObject("Meduses");
			meduses.SetActive(false);
		});
		SparkleController first = enemy.GetComponent<SparkleController>(), secondC = second.GetComponent<SparkleController>();

		float x = enemy.transform.position.x;
		// Each call string advances a stage. Stage 1 puts the first creature on the second path,
		// which moves it along +x.
		boss.call("1");
		Assert.Same(boss.secondPath, first.currentPath);
		Assert.Equal(sparkleControllerType.Path, first.controllType);
		Engine.RunSeconds(1);
		Assert.True(enemy.transform.position.x > x + 2);
		// Stage 2 swaps swim for fight, parks HPO0 at y = 2000 and takes it off the creature's HP
		// objects while the creature lives.
		boss.call("2");
		Assert.True(fight.activeSelf);
		Assert.False(boss.bossSwim1.activeSelf);
		Assert.Equal(new Vector3(0, 2000, 0), boss.bossSwim1.transform.position);
		Assert.Single(enemy.objectHP);
		Assert.True(enemy.player.alive);
		// Stage 3 puts the second creature on the third path, drops its sonar and shows the
		// medusas; 4 returns it to Demo with the sonar on, and 5 keeps Demo.
		boss.call("3");
		Assert.Same(boss.thirdPath, secondC.currentPath);
		Assert.Equal(sparkleControllerType.Path, secondC.controllType);
		Assert.False(sonar.activeSelf);
		Assert.True(meduses.activeSelf);
		boss.call("4");
		Assert.Equal(sparkleControllerType.Demo, secondC.controllType);
		Assert.True(sonar.activeSelf);
		boss.call("5");
		Assert.Equal(sparkleControllerType.Demo, secondC.controllType);

		GameObject game = SparkleGameManager.instance.gameObject;
		// Slot 1, so END saves under Slot_1.
		SparkleGameManager.instance.currentGameBlock.slot = 1;
		boss.call("END");
		Assert.True(PlayerPrefs.HasKey("Slot_1"));
		Assert.True(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[13].unlocked);
		// The game object survives 0.9 s and is gone by 1.1 s.
		Engine.RunSeconds(0.9f);
		Assert.True(game);
		// Then 00_gameReset destroys the game.
		Engine.RunSeconds(0.2f);
		Assert.False(game);
		TestHost.AssertClean();
	}

	[Fact]
	public void AnExplodingBonusBurstsItsElementsOnce_NotWhileLoading()
	{
		explodingElementBonus bonus = null, loading = null;
		Rigidbody element = null, kept = null;
		Level(() =>
		{
			// Two bonuses, each with one inactive element; the second is destroyed while loading.
			bonus = new GameObject("Bonus").AddComponent<explodingElementBonus>();
			element = new GameObject("Element").AddComponent<Rigidbody>();
			element.gameObject.SetActive(false);
			bonus.elements.Add(element);
			loading = new GameObject("Bonus2").AddComponent<explodingElementBonus>();
			kept = new GameObject("Element2").AddComponent<Rigidbody>();
			kept.gameObject.SetActive(false);
			loading.elements.Add(kept);
		});
		// Disabling the bonus activates its element, which has velocity on the next frame.
		bonus.gameObject.SetActive(false);
		Assert.True(element.gameObject.activeSelf);
		Engine.Frame();
		Assert.NotEqual(Vector3.zero, element.velocity);
		// With the element turned off, destroying the bonus does not burst it again.
		element.gameObject.SetActive(false);
		Object.Destroy(bonus.gameObject);
		Engine.Frame();
		Assert.False(element.gameObject.activeSelf);

		// With isLoading set, destroying the bonus leaves its element off.
		SparkleGameManager.instance.isLoading = true;
		Object.Destroy(loading.gameObject);
		Engine.Frame();
		Assert.False(kept.gameObject.activeSelf);
		TestHost.AssertClean();
	}
}
