using SparkleGame;
using UnityEngine;

// 03_playerInit: the player's creature.
public static partial class Scenes
{
	static partial void DataPlayer(gameData d)
	{
		d.initialStats.maxHp = 10;
		d.initialStats.speed = 5;
		d.initialStats.throtle = 10;
		d.initialStats.agility = 2;
		d.initialStats.absorptionDelay = 0.5f;
		d.initialStats.absorptionRange = 1;
		d.experienceCurve = new AnimationCurve(new Keyframe(0, 10), new Keyframe(50, 1000));
	}

	static void PlayerInit()
	{
		GameObject player = Make("PLAYER");
		GameObject head = Make("Head", player);
		head.AddComponent<Rigidbody>();
		head.AddComponent<SphereCollider>();
		head.AddComponent<SparklePlayer>().playerInstance = true;
		head.AddComponent<SparkleController>();
		head.AddComponent<SparkleTail>();
		Make("Pawn", head);
	}
}
