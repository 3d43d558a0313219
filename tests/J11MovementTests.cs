/*
 * Drives the creature controllers through CreatureGame: the player swimming toward the held mouse,
 * path and demo creatures heading for their points, world and player pauses holding them, and
 * moves between layers. Each test starts with CreatureGame.Start, whose controller is the player's
 * moving object, then advances engine time and checks positions, facing and the current layer.
 */
using UnityEngine;
using Xunit;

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
		// Speed may not exceed the player's stats speed by more than a margin of 1.
		Assert.True(CreatureGame.sparkle.GetRigidbody.velocity.magnitude <= CreatureGame.sparkle.player.stats.speed + 1);
		TestHost.AssertClean();
	}

	[Fact]
	public void PathAndDemoCreaturesSwimToTheirPoints_NothingMovesWhilePaused()
	{
		CreatureGame.Start();
		GameObject path = new GameObject("Path");
		path.AddComponent<SparklePath>();
		// The path's points are its child transforms, at z 6 then z 12.
		foreach (Vector3 p in new[] { new Vector3(0, 0, 6), new Vector3(0, 0, 12) })
		{
			GameObject point = new GameObject("Point");
			point.transform.parent = path.transform;
			point.transform.position = p;
		}
		SparkleController walker = CreatureGame.Creature("Walker", sparkleControllerType.Path, Vector3.zero).GetComponent<SparkleController>();
		walker.currentPath = path.GetComponent<SparklePath>();
		SparkleController demo = CreatureGame.Creature("Demo", sparkleControllerType.Demo, new Vector3(50, 0, 0)).GetComponent<SparkleController>();
		demo.lookTarget.position = new Vector3(50, 0, 20);

		// The world pause holds the creatures; the player's own pause does not.
		SparkleGameManager.instance.isWorldPaused = true;
		Engine.RunSeconds(1);
		Assert.Equal(Vector3.zero, walker.transform.position);
		Assert.Equal(new Vector3(50, 0, 0), demo.transform.position);

		// The walker passes its first point and heads for the next.
		SparkleGameManager.instance.isWorldPaused = false;
		Engine.RunSeconds(0.4f);
		// After 0.4 seconds the walker has passed z 6, and its current point is now the second
		// one.
		Assert.Equal(new Vector3(0, 0, 12), walker.currentPoint.position);
		Assert.True(walker.transform.position.z > 6);
		Engine.RunSeconds(0.6f);
		Assert.True(Vector3.Distance(demo.transform.position, demo.lookTarget.position) < 10);

		// The human stops with the player pause.
		SparkleGameManager.instance.isPlayerPaused = true;
		Vector3 human = CreatureGame.controller.transform.position;
		Input.SetMousePosition(new Vector3(Screen.width, Screen.height * 0.5f, 0));
		Input.SetMouseButton(0, true);
		Engine.RunSeconds(1);
		Assert.Equal(human, CreatureGame.controller.transform.position);
		TestHost.AssertClean();
	}

	[Fact]
	public void GoDownAndUpMoveBetweenLayersWithinTheLimit()
	{
		CreatureGame.Start();
		SparkleController c = CreatureGame.controller;
		// A layer limit of 1 makes layer 1 the deepest that can be reached.
		SparkleGameManager.instance.currentLayerLimit = 1;

		// canChangeLayer starts off, so this first goDown does nothing.
		c.goDown();
		Assert.False(c.ChangingLayer);

		c.canChangeLayer = true;
		c.goDown();
		Assert.True(c.ChangingLayer);
		Engine.RunSeconds(4);
		Assert.False(c.ChangingLayer);
		Assert.Equal(1, c.currentLayer);
		// The move to layer 1 ends at y −25, and control goes back to Player.
		Assert.Equal(-25, c.transform.position.y, 3);
		Assert.Equal(sparkleControllerType.Player, c.controllType);

		// Layer 1 is the level's deepest.
		c.goDown();
		Assert.False(c.ChangingLayer);
		Assert.Equal(1, c.currentLayer);

		// goUp returns to layer 0 at height 0 in the same four seconds.
		c.goUp();
		Engine.RunSeconds(4);
		Assert.Equal(0, c.currentLayer);
		Assert.Equal(0, c.transform.position.y, 3);
		TestHost.AssertClean();
	}
}
