/*
 * Checks the radar. Elements carrying a SparkleCollectable index are placed and initRadar starts
 * the radar. After 1.2 s each colour arrow is scaled to one and faces its nearest element, or is
 * scaled to zero when its colour has nothing on the controller's current layer. Destroying or
 * disabling an element moves or hides the arrow within a frame or two.
 */
using UnityEngine;
using Xunit;

public class J15RadarTests
{
	static GameObject Element(int index, Vector3 at, string tag = "Untagged")
	{
		GameObject e = new GameObject("Element");
		e.tag = tag;
		e.transform.position = at;
		e.AddComponent<SphereCollider>();
		e.AddComponent<SparkleCollectable>().elementIndex = index;
		return e;
	}

	[Fact]
	public void J15_EachArrowPointsAtTheNearestElementOfItsColourOnThePlayersLayer()
	{
		CreatureGame.Start();
		SparkleRadar radar = SparkleRadar.instance;
		GameObject near = Element(1, new Vector3(10, 0, 0));
		// A farther red at z = -30 and a green at y = -25, which the asserts place on layer 1.
		Element(1, new Vector3(0, 0, -30));
		Element(2, new Vector3(0, -25, 20));
		// The level's setup starts the radar once the level's elements are in.
		radar.initRadar();
		Engine.RunSeconds(1.2f);

		Assert.True(radar.isReady);
		Assert.Equal(Vector3.one, radar.redRadar.localScale);
		Assert.True(radar.redRadar.forward.x > 0.99f);
		Assert.Equal(Vector3.zero, radar.greenRadar.localScale);
		Assert.Equal(Vector3.zero, radar.blueRadar.localScale);

		Object.Destroy(near);
		Engine.Frame();
		// Two frames are needed: Destroy takes effect at the end of the first, and the arrow
		// retargets to the red at z = -30.
		Engine.Frame();
		Assert.True(radar.redRadar.forward.z < -0.99f);

		CreatureGame.controller.currentLayer = 1;
		Engine.Frame();
		Assert.Equal(Vector3.one, radar.greenRadar.localScale);
		Assert.Equal(Vector3.zero, radar.redRadar.localScale);
		TestHost.AssertClean();
	}

	[Fact]
	public void AnElementEnabledInPlayOnALowerLayerIsGoneFromTheRadarOnceDisabled()
	{
		CreatureGame.Start();
		SparkleRadar.instance.initRadar();
		Engine.RunSeconds(1.2f);
		// Tagged as a level holds it, it comes on in play on layer 1, and goes off again.
		GameObject e = Element(1, new Vector3(0, -25, 10), "redElement");
		Engine.Frame();
		e.SetActive(false);
		Engine.Frame();
		Assert.Equal(Vector3.zero, SparkleRadar.instance.redRadar.localScale);
		TestHost.AssertClean();
	}
}
