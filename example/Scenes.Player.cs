/*
 * Supplies the player's starting data and builds the 03_playerInit scene. DataPlayer sets the stat
 * tables, the experience and colour curves, the collectable elements, the tail segment sets and
 * the effect prefabs on gameData, and registers each segment prefab in Resources under a
 * ChainPawns/ name. PlayerInit assembles the player: the Head object carries the physics, control
 * and skill components, the tail starts from a single piece, the radar hangs from the head, and an
 * object pooler gets its own effects.
 */
using SparkleGame;
using UnityEngine;

// 03_playerInit: the player's creature.
public static partial class Scenes
{
	static partial void DataPlayer(gameData d)
	{
		d.initialStats.maxHp = 10;
		d.initialStats.attack = 1;
		d.initialStats.defence = 1;
		d.initialStats.speed = 5;
		d.initialStats.throtle = 10;
		d.initialStats.agility = 2;
		d.initialStats.friction = 1;
		d.initialStats.absorptionDelay = 0.5f;
		d.initialStats.absorptionRange = 1;
		// The absorption delay's limit is negative, the same sign as the blue bonus, which changes
		// the delay by -0.02 per level.
		d.realMaxStats = new Stats { maxHp = 100, attack = 20, defence = 20, speed = 20, agility = 10, throtle = 50, friction = 1, absorptionDelay = -0.4f, absorptionRange = 3 };
		// Each colour's bonus sets only some stats: red sets attack, speed and throttle; green
		// sets defence, max HP and a small friction cut; blue sets agility, absorption delay and
		// range.
		d.redLevelUpBonus = new Stats { attack = 2, speed = 0.3f, throtle = 0.5f };
		d.greenLevelUpBonus = new Stats { defence = 2, maxHp = 2, friction = -0.01f };
		d.blueLevelUpBonus = new Stats { agility = 0.05f, absorptionDelay = -0.02f, absorptionRange = 0.1f };
		// Level n needs 20·n elements eaten in the creature's life.
		d.experienceCurve = new AnimationCurve(new Keyframe(0, 0, 20, 20), new Keyframe(50, 1000, 20, 20));
		d.redSparkleShape = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.5f));
		d.greenSparkleShape = new AnimationCurve(new Keyframe(0, 1.2f), new Keyframe(1, 0.6f));
		d.blueSparkleShape = new AnimationCurve(new Keyframe(0, 0.8f), new Keyframe(1, 0.4f));

		// The elements: 1 red, 2 green, 3 blue (counted from 1 by SparkleCollectable), 4 an egg,
		// 5 a red one eaten without limits.
		d.collectableElements.Add(new Element { redExperience = 1, canBeDrawn = true, pawnResourceName = "Elements/red", colliderRadius = 1, tagName = "redElement" });
		d.collectableElements.Add(new Element { greenExperience = 1, canBeDrawn = true, pawnResourceName = "Elements/green", colliderRadius = 1, tagName = "greenElement" });
		d.collectableElements.Add(new Element { blueExperience = 1, canBeDrawn = true, pawnResourceName = "Elements/blue", colliderRadius = 1, tagName = "blueElement" });
		d.collectableElements.Add(new Element { pawnResourceName = "Elements/egg", colliderRadius = 1, tagName = "Egg" });
		d.collectableElements.Add(new Element { redExperience = 1, eatenWithoutLimits = true, pawnResourceName = "Elements/red", colliderRadius = 1, tagName = "redElement" });

		// Tail segments: one set per colour, and the plain one for a creature of no colour yet.
		string[] sets = { "plain", "red", "green", "blue" };
		for (int i = 0; i < sets.Length; i++)
		{
			// The cast takes the enum value from the position in sets: plain gets 0, red 1, green
			// 2 and blue 3. Reordering sets changes which value each set is tagged with.
			d.segmentSets.Add(new sparkleSegmentSet { _sparkeType = (sparkleType)i, _head = sets[i] + "Head", _tailA = sets[i] + "TailA", _tailB = sets[i] + "TailB", _tailC = sets[i] + "TailC", _tail = sets[i] + "Tail" });
			foreach (string part in new[] { "Head", "TailA", "TailB", "TailC", "Tail" })
				Resources.Add("ChainPawns/" + sets[i] + part, Segment(sets[i] + part));
		}
		// The noChainPawn piece is registered on its own and belongs to none of the four sets.
		Resources.Add("ChainPawns/noChainPawn", Segment("noChainPawn"));

		d.FX_levelUp = Effect("FX_levelUp");
		d.FX_killingAI = Effect("FX_killingAI");
	}

	// A tail piece: a mesh and a material whose tint the skill flash changes.
	static GameObject Segment(string name, GameObject parent = null)
	{
		// With no parent, the piece is made as an asset through Engine.MakeAsset, as DataPlayer's
		// prefabs are. With a parent, it is an ordinary child in the scene, as the player's first
		// tail end is.
		GameObject piece = parent == null ? Engine.MakeAsset(new GameObject(name)) : Make(name, parent);
		piece.AddComponent<MeshFilter>();
		Material material = new Material();
		// The starting tint is mid grey at full alpha.
		material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1));
		piece.AddComponent<MeshRenderer>().material = material;
		return piece;
	}

	static GameObject Effect(string name)
	{
		GameObject fx = Engine.MakeAsset(new GameObject(name));
		fx.AddComponent<ParticleSystem>();
		fx.AddComponent<EffectController>();
		return fx;
	}

	static void PlayerInit()
	{
		GameObject player = Make("PLAYER");
		GameObject head = Make("Head", player);
		head.tag = "Player";
		head.AddComponent<Rigidbody>();
		head.AddComponent<SphereCollider>();
		SparklePlayer sparkle = head.AddComponent<SparklePlayer>();
		sparkle.playerInstance = true;
		head.AddComponent<SparkleController>();
		SparkleTail tail = head.AddComponent<SparkleTail>();
		head.AddComponent<elementSwallow>();
		head.AddComponent<speedBurst>();
		head.AddComponent<immuneToAll>();
		Make("Pawn", head);

		// The tail starts as its end piece alone; each level adds a segment before it.
		GameObject end = Segment("Tail", player);
		// The tail is linked to its player, the head transform and the player root. chains lists
		// its pieces and holds only the end piece at this point.
		tail._player = sparkle;
		tail.head = head.transform;
		tail.playerRoot = player.transform;
		tail.chains.Add(end.transform);
		// The cooldown fade curve rises linearly from 0 to 1 over unit time.
		tail.cooldownFade = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		// The radar travels with the creature: one arrow per colour.
		SparkleRadar radar = Add<SparkleRadar>("Radar", head);
		radar.redRadar = Make("RedArrow", radar.gameObject).transform;
		radar.greenRadar = Make("GreenArrow", radar.gameObject).transform;
		radar.blueRadar = Make("BlueArrow", radar.gameObject).transform;

		// The pooler gets its own FX_levelUp object, separate from the one stored in gameData.
		ObjectPooler pooler = Make("ObjectPooler").AddComponent<ObjectPooler>();
		pooler.FX_Collect = Effect("FX_Collect");
		pooler.FX_levelUp = Effect("FX_levelUp");
	}
}
