using System.Collections.Generic;
using System.Reflection;
using SparkleGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game as the player reaches it: booted, a slot named Nemo created, the game menu up, and then
// what a level's setup gives the creature (player control, nothing paused).
static class CreatureGame
{
	public static List<string> log = new List<string>();
	public static SparklePlayer sparkle;
	public static SparkleController controller;

	public static void Start()
	{
		TestHost.Reset();
		PrefabHolder.prefabs.Clear();
		((Dictionary<string, GameObject>)typeof(SparkleCollectable).GetField("_pawns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Scenes.Register();
		SceneManager.LoadScene("01_gameInit");
		Engine.RunSeconds(5);
		GameObject.Find("TextInput_Name").GetComponentInChildren<UILabel>().text = "Nemo";
		Engine.Frame();
		Scenes.Click(SlotMenu.Instance.createSlotButton);
		for (float t = 0; t < 30 && (GameObject.Find("GameMenu") == null || SparkleGameManager.instance.isLoading); t += Engine.frameTime)
			Engine.Frame();
		Engine.Run(2);

		controller = SparkleController.currentPlayer;
		sparkle = controller.player;
		controller.controllType = sparkleControllerType.Player;
		Pause(false);
		// The creature starts with a random part of its digestion delay left.
		Engine.RunSeconds(0.6f);
		log.Clear();
		Engine.log -= log.Add;
		Engine.log += log.Add;
	}

	public static void Pause(bool paused)
	{
		SparkleGameManager.instance.isPlayerPaused = paused;
		SparkleGameManager.instance.isWorldPaused = paused;
		SparkleGameManager.instance.isGamePaused = paused;
	}

	// createGene logs its point totals through Debug.LogError; those plain numbers are no fault.
	public static void AssertClean()
	{
		Assert.DoesNotContain(log, l => l.StartsWith("[Error]") && !int.TryParse(l.Substring(8), out _));
	}

	// An AI creature as a level holds it: a root with the creature's head, of species 0.
	public static SparkleController Creature(string name, sparkleControllerType type, Vector3 at)
	{
		List<specie> species = SparkleData.instance.data.species;
		species.Add(new specie { stats = new Stats { maxHp = 5, speed = 5, throtle = 10, agility = 2, friction = 0.5f, absorptionDelay = 1, absorptionRange = 1 } });
		GameObject root = new GameObject(name);
		GameObject head = new GameObject("Head");
		head.transform.parent = root.transform;
		head.transform.position = at;
		head.AddComponent<Rigidbody>();
		head.AddComponent<SphereCollider>();
		SparklePlayer ai = head.AddComponent<SparklePlayer>();
		ai.startLevel = 1;
		ai.specieIndex = species.Count - 1;
		SparkleController c = head.AddComponent<SparkleController>();
		c.controllType = type;
		SparkleTail tail = head.AddComponent<SparkleTail>();
		new GameObject("Pawn").transform.parent = head.transform;
		GameObject end = new GameObject("Tail");
		end.AddComponent<MeshFilter>();
		end.transform.parent = root.transform;
		tail._player = ai;
		tail.head = head.transform;
		tail.playerRoot = root.transform;
		tail.chains.Add(end.transform);
		return c;
	}
}

public class J11MovementTests
{
	[Fact]
	public void J11_ThePlayerSwimsWhereItsInputSteers()
	{
		CreatureGame.Start();
		Transform head = CreatureGame.controller.transform;
		Vector3 start = head.position;

		// Holding the mouse to the right of the screen centre steers to +x.
		Input.SetMousePosition(new Vector3(Screen.width, Screen.height * 0.5f, 0));
		Input.SetMouseButton(0, true);
		Engine.RunSeconds(2);

		Assert.True(head.position.x - start.x > 1, "moved " + (head.position - start));
		Assert.True(head.forward.x > 0.5f);
		Assert.True(CreatureGame.sparkle.GetRigidbody.velocity.magnitude <= CreatureGame.sparkle.player.stats.speed + 1);
		CreatureGame.AssertClean();
	}

	[Fact]
	public void J11_PathAndDemoCreaturesSwimToTheirPoints_NothingMovesWhilePaused()
	{
		CreatureGame.Start();
		GameObject path = new GameObject("Path");
		path.AddComponent<SparklePath>();
		foreach (Vector3 p in new[] { new Vector3(0, 0, 6), new Vector3(0, 0, 12) })
		{
			GameObject point = new GameObject("Point");
			point.transform.parent = path.transform;
			point.transform.position = p;
		}
		SparkleController walker = CreatureGame.Creature("Walker", sparkleControllerType.Path, Vector3.zero);
		walker.currentPath = path.GetComponent<SparklePath>();
		SparkleController demo = CreatureGame.Creature("Demo", sparkleControllerType.Demo, new Vector3(50, 0, 0));
		demo.lookTarget.position = new Vector3(50, 0, 20);

		// The world pause holds the creatures; the player's own pause does not.
		SparkleGameManager.instance.isWorldPaused = true;
		Engine.RunSeconds(1);
		Assert.Equal(Vector3.zero, walker.transform.position);
		Assert.Equal(new Vector3(50, 0, 0), demo.transform.position);

		SparkleGameManager.instance.isWorldPaused = false;
		Engine.RunSeconds(2);
		Assert.Equal(new Vector3(0, 0, 12), walker.currentPoint.position);
		Assert.True(walker.transform.position.z > 4);
		Assert.True(Vector3.Distance(demo.transform.position, demo.lookTarget.position) < 15);

		// The human stops with the player pause.
		SparkleGameManager.instance.isPlayerPaused = true;
		Vector3 human = CreatureGame.controller.transform.position;
		Input.SetMousePosition(new Vector3(Screen.width, Screen.height * 0.5f, 0));
		Input.SetMouseButton(0, true);
		Engine.RunSeconds(1);
		Assert.Equal(human, CreatureGame.controller.transform.position);
		CreatureGame.AssertClean();
	}

	[Fact]
	public void J11_GoDownAndUpMoveBetweenLayersWithinTheLimit()
	{
		CreatureGame.Start();
		SparkleController c = CreatureGame.controller;
		SparkleGameManager.instance.currentLayerLimit = 1;

		c.goDown();
		Assert.False(c.ChangingLayer);

		c.canChangeLayer = true;
		c.goDown();
		Assert.True(c.ChangingLayer);
		Engine.RunSeconds(4);
		Assert.False(c.ChangingLayer);
		Assert.Equal(1, c.currentLayer);
		Assert.Equal(-25, c.transform.position.y, 3);
		Assert.Equal(sparkleControllerType.Player, c.controllType);

		// Layer 1 is the level's deepest.
		c.goDown();
		Assert.False(c.ChangingLayer);
		Assert.Equal(1, c.currentLayer);

		c.goUp();
		Engine.RunSeconds(4);
		Assert.Equal(0, c.currentLayer);
		Assert.Equal(0, c.transform.position.y, 3);
		CreatureGame.AssertClean();
	}
}
