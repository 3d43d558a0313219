/*
 * Tests world effects. World resets the host and enters the first level. In SCENE it builds a
 * forceFieldsWaves group with forceTime 1, calmTime 2, a red lerp colour, one glow renderer and an
 * implosion field trigger, plus a body at x = 5. It then runs the optional setup and two frames.
 * Push zeroes the body's velocity, sends OnTriggerStay as physics would and returns the velocity
 * after a frame. The tests cover the waves' force and calm timing, each field type's push, a set
 * of small animated effects, and the screen fader's opening and blink.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J17WorldEffectsTests
{
	static forceFieldsWaves waves;
	static SparkleForceField field;
	static Rigidbody body;

	static Color Tint(Component c, string property)
	{
		return c.GetComponent<Renderer>().material.GetColor(property);
	}

	// A new game on the first level, and in SCENE a force field group with one field (authored at
	// strength 0), a glow renderer and a body inside the field.
	static void World(System.Action more)
	{
		TestHost.Reset();
		TestHost.ToLevel();
		GameObject scene = GameObject.Find("SCENE");
		waves = Scenes.Add<forceFieldsWaves>("Waves", scene);
		// With the waves on, the field's strength switches between 150 while forcing and 0 while
		// calm.
		waves.forceTime = 1;
		waves.calmTime = 2;
		waves.lerpColor = Color.red;
		waves.fxRenderers.Add(Scenes.Add<MeshRenderer>("Glow", waves.gameObject));
		GameObject f = Scenes.Make("Field", waves.gameObject);
		f.AddComponent<SphereCollider>().isTrigger = true;
		field = f.AddComponent<SparkleForceField>();
		field._type = forceFieldType.Implo;
		body = Scenes.Add<Rigidbody>("Body", scene);
		body.gameObject.AddComponent<SphereCollider>();
		body.transform.position = new Vector3(5, 0, 0);
		if (more != null)
			more();
		Engine.Run(2);
	}

	// One frame with the body staying in the field, as the physics would report it.
	static Vector3 Push()
	{
		body.velocity = Vector3.zero;
		field.gameObject.SendMessage("OnTriggerStay", body.GetComponent<Collider>());
		Engine.Frame();
		return body.velocity;
	}

	[Fact]
	public void J17_FieldsPushInWaves_TheSmallEffectsAnimate()
	{
		GameObject scroll = null, line = null, tentacle = null, tip = null, caustic = null, particle = null, egg = null, once = null, timed = null, sized = null;
		UIPanel panel = null;
		World(() =>
		{
			for (int i = 0; i < 3; i++)
				Resources.Add("testCausticAnimTex/c" + i, new Texture2D());

			scroll = new GameObject("Scroll");
			scroll.AddComponent<MeshRenderer>();
			scroll.AddComponent<simpleScrollUV>();
			line = new GameObject("Line");
			line.AddComponent<LineRenderer>();
			line.AddComponent<lineScrollUV>();
			tentacle = new GameObject("Tentacle");
			tip = new GameObject("Tip");
			tip.transform.parent = tentacle.transform;
			// Tip is a child so that both the tentacle root and its tip are expected to rotate.
			tentacle.AddComponent<tentacleChain>().timeMultiplier = 2;
			caustic = new GameObject("Caustic");
			caustic.AddComponent<MeshRenderer>();
			caustic.AddComponent<ImageSequenceTextureArray>().type = sequenceType.Renderer;
			particle = new GameObject("Particle");
			// Alpha 0.5; with the panel at alpha 0.5 the asserts expect 0.25.
			particle.AddComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.5f));
			panel = new GameObject("Panel").AddComponent<UIPanel>();
			syncParticleSizeWithScale sync = particle.AddComponent<syncParticleSizeWithScale>();
			sync.particle = particle.AddComponent<ParticleSystem>();
			sync.targetPanel = panel;
			egg = new GameObject("Egg");
			egg.AddComponent<MeshFilter>();
			egg.AddComponent<MeshRenderer>();
			egg.AddComponent<SphereCollider>();
			SparkleCollectable collectable = egg.AddComponent<SparkleCollectable>();
			collectable.elementIndex = 3;
			// The collectable uses index 3 and starts disabled. The egg's transformToCollectable
			// call later enables it, removes the renderer, tags the egg blue and changes its
			// scale.
			collectable.enabled = false;
			egg.AddComponent<sparkleQuestEgg>();
			once = new GameObject("Once");
			once.AddComponent<destroyLater>();
			timed = new GameObject("Timed");
			timed.SetActive(false);
			// Expected to be gone by 0.5 s.
			timed.AddComponent<autoDestroy>().lifeTime = 0.5f;
			timed.SetActive(true);
			sized = new GameObject("Sized");
			sized.AddComponent<MeshRenderer>();
			sized.AddComponent<SizeController>();
		});

		// The field starts forcing and pulls the body to its centre.
		Assert.Equal(150, field._strength);
		// The body at x = 5 is pulled toward the field's centre, so its x velocity is negative.
		Assert.True(Push().x < 0);
		// destroyLater has already removed its object within the setup frames.
		Assert.False(once);

		panel.alpha = 0.5f;
		SizeController.SizeDown(5);
		Engine.RunSeconds(0.5f);
		// Both UV scrollers move at 0.5 per second on x.
		Assert.Equal(Time.time * 0.5f, scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(Time.time * 0.5f, line.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
		Assert.NotEqual(0, tentacle.transform.localRotation.eulerAngles.x);
		Assert.NotEqual(0, tip.transform.localRotation.eulerAngles.x);
		Assert.NotNull(caustic.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(0.25f, Tint(particle.transform, "_TintColor").a, 3);
		Assert.True(sized.GetComponent<Renderer>().material.color.a < 1);
		float scale = egg.transform.localScale.x;
		Assert.InRange(scale, 0.9f, 1.1f);
		Assert.False(timed.activeSelf);

		egg.SendMessage("call", "transformToCollectable");
		Engine.Frame();
		Assert.Null(egg.GetComponent<MeshRenderer>());
		Assert.True(egg.GetComponent<SparkleCollectable>().enabled);
		Assert.Equal("blueElement", egg.tag);
		Assert.NotEqual(scale, egg.transform.localScale.x);

		// The wave calms the field.
		Engine.RunSeconds(0.7f);
		Assert.Equal(0, field._strength);
		Assert.Equal(Vector3.zero, Push());
		TestHost.AssertClean();
	}

	[Fact]
	public void AFieldPushesByItsType_NotAtStrengthZeroOrStatic()
	{
		World(null);
		waves.enabled = false;
		// At strength 150 with the waves off, one stay gives a speed of 3. Implo pulls inward
		// (-x), Explo pushes outward, Direction follows the field's forward (rotated 90° to +x),
		// Noise goes any way at length 3, and Static or strength 0 gives nothing.
		Assert.Equal(new Vector3(-3, 0, 0), Push());
		field._type = forceFieldType.Explo;
		Assert.Equal(new Vector3(3, 0, 0), Push());
		field._type = forceFieldType.Direction;
		field.transform.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 v = Push();
		Assert.Equal(3, v.x, 3);
		Assert.Equal(0, v.z, 3);
		field._type = forceFieldType.Noise;
		Assert.Equal(3, Push().magnitude, 3);
		field._type = forceFieldType.Static;
		Assert.Equal(Vector3.zero, Push());
		field._type = forceFieldType.Implo;
		field._strength = 0;
		Assert.Equal(Vector3.zero, Push());
		field._strength = 150;
		// A collider with no Rigidbody is sent as well; the test only needs this to pass cleanly.
		field.gameObject.SendMessage("OnTriggerStay", Scenes.Add<SphereCollider>("Rock", GameObject.Find("SCENE")));
		TestHost.AssertClean();
	}

	[Fact]
	public void FieldWavesAlternateForceAndCalm_TheGlowFollows_PauseHoldsTheTimers()
	{
		World(null);
		Renderer glow = waves.fxRenderers[0];
		// Forcing runs first for forceTime: 150 at 0.9 s, 0 by 1.2 s.
		Engine.RunSeconds(0.9f);
		Assert.Equal(150, field._strength);
		Engine.RunSeconds(0.3f);
		Assert.Equal(0, field._strength);
		Engine.RunSeconds(0.5f);
		// During calm the glow moves toward the red lerp colour, with green below 0.8 and red at
		// 1.
		Assert.True(glow.material.GetColor("Color").g < 0.8f);
		Assert.Equal(1, glow.material.GetColor("Color").r);
		// This first calm runs forceTime, as Start sets it.
		Engine.RunSeconds(0.6f);
		Assert.Equal(150, field._strength);
		float calmGreen = glow.material.GetColor("Color").g;
		Engine.RunSeconds(0.6f);
		Assert.True(glow.material.GetColor("Color").g > calmGreen + 0.1f);
		Engine.RunSeconds(0.7f);
		Assert.Equal(0, field._strength);

		// Later calms run calmTime; the pause holds them.
		SparkleGameManager.instance.isGamePaused = true;
		Engine.RunSeconds(3);
		Assert.Equal(0, field._strength);
		SparkleGameManager.instance.isGamePaused = false;
		Engine.RunSeconds(1.2f);
		Assert.Equal(0, field._strength);
		Engine.RunSeconds(0.5f);
		Assert.Equal(150, field._strength);
		TestHost.AssertClean();
	}

	[Fact]
	public void TheFaderOpensTheGameFromBlack_ABlinkFadesToItsColourAndBackToClear()
	{
		TestHost.Reset();
		SceneManager.LoadScene("01_gameInit");
		Engine.Run(2);
		screenFader fader = screenFader.instance;
		// Right after the init scene the fader is fading from black with alpha below 1, and 2 s
		// later it is clear.
		Assert.True(fader.fading);
		Assert.True(Tint(fader.maskRenderer, "_TintColor").a < 1);
		Engine.RunSeconds(2);
		Assert.False(fader.fading);
		Assert.Equal(0, Tint(fader.maskRenderer, "_TintColor").a, 3);

		// Blinks red at alpha 0.3 with 0.1 s in and 0.5 s back. At 0.1 s the mask is the blink
		// colour, midway green and alpha lie between it and clear, and by 0.8 s it is clear white
		// with fading off.
		fader.StartCoroutine(fader.blinkScreen(new Color(1, 0, 0, 0.3f), 0.1f, 0.5f));
		Assert.True(fader.fading);
		Engine.RunSeconds(0.1f);
		Color c = Tint(fader.maskRenderer, "_TintColor");
		Assert.Equal(1, c.r, 2);
		Assert.Equal(0.3f, c.a, 2);
		Assert.Equal(0, c.g, 2);
		Engine.RunSeconds(0.3f);
		c = Tint(fader.maskRenderer, "_TintColor");
		Assert.True(c.g > 0.2f && c.g < 1);
		Assert.True(c.a > 0 && c.a < 0.3f);
		Engine.RunSeconds(0.4f);
		Assert.False(fader.fading);
		c = Tint(fader.maskRenderer, "_TintColor");
		Assert.Equal(1, c.g, 3);
		Assert.Equal(0, c.a, 3);
		TestHost.AssertClean();
	}
}
