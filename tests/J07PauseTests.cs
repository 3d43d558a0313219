using Rewired;
using UnityEngine;
using Xunit;

public class J07PauseTests
{
	public J07PauseTests()
	{
		TestHost.Reset();
	}

	// Hidden panels are not found by name, so they are looked up once, in the menu.
	static UIPanel Panel(string name)
	{
		foreach (UIPanel p in GameObject.Find("GameMenu").GetComponentsInChildren<UIPanel>(true))
			if (p.name == name)
				return p;
		return null;
	}

	static bool Paused(SparkleGameManager g)
	{
		return g.isGamePaused && g.isPlayerPaused && g.isWorldPaused;
	}

	static bool Unpaused(SparkleGameManager g)
	{
		return !g.isGamePaused && !g.isPlayerPaused && !g.isWorldPaused;
	}

	[Fact]
	public void J07_PauseOpensTheMenuAndUnpauseFadesThePanelsOutAndPadNavigates()
	{
		TestHost.ToLevel();
		SparkleGameManager g = SparkleGameManager.instance;
		Assert.True(Unpaused(g));
		Assert.True(GameObject.Find("Button - Resume_n").activeSelf);
		Input.SetJoystickNames("Pad");
		Engine.Frame();

		// With a pad the pause selects Resume.
		g.togglePause();
		Engine.RunSeconds(1);
		Assert.True(Paused(g));
		Assert.True(g.isInMenus);
		Assert.Equal("Button - Resume_n", UICamera.selectedObject.name);
		Assert.Equal(1f, Panel("Panel - Main").alpha);
		Assert.Equal(0f, Panel("Panel - GUI").alpha);

		Scenes.Click(GameObject.Find("Button - Resume_n"));
		Engine.RunSeconds(1);
		Assert.True(Unpaused(g));
		Assert.False(g.isInMenus);
		Assert.Equal(0f, Panel("Panel - Main").alpha);
		Assert.Equal(1f, Panel("Panel - GUI").alpha);
		Assert.False(Panel("Panel - Main").gameObject.activeSelf);

		// Skill clicks the selected widget; Menu, while the pause still fades, only backs out to
		// the entry the tracker holds.
		Engine.RunSeconds(0.5f);
		g.togglePause();
		Engine.RunSeconds(0.36f);
		Player pad = ReInput.players.GetPlayer(0);
		UICamera.selectedObject = GameObject.Find("Button - Options_n");
		pad.SetButton("Skill", true);
		Engine.Frame();
		pad.SetButton("Skill", false);
		Engine.RunSeconds(0.44f);
		Assert.Equal(1f, Panel("Panel - Options").alpha);
		Assert.Equal(0f, Panel("Panel - Main").alpha);

		UICamera.selectedObject = GameObject.Find("option_volume");
		pad.SetButton("Menu", true);
		Engine.Frame();
		pad.SetButton("Menu", false);
		Engine.RunSeconds(0.5f);
		Assert.True(Paused(g));
		Assert.Equal(0f, Panel("Panel - Options").alpha);
		Assert.Equal(1f, Panel("Panel - Main").alpha);
		Assert.Equal("Button - Options_n", UICamera.selectedObject.name);
		TestHost.AssertClean();
	}

	[Fact]
	public void TogglePauseHoldsItsCooldownAndActsOnlyFromAFullState()
	{
		TestHost.ToLevel();
		SparkleGameManager g = SparkleGameManager.instance;

		g.togglePause();
		Assert.True(Paused(g));
		// A second press within the cooldown and the fade does nothing.
		Engine.RunSeconds(0.5f);
		g.togglePause();
		Assert.True(Paused(g));
		Engine.RunSeconds(0.6f);
		g.togglePause();
		Assert.True(Unpaused(g));

		// Mixed flags, as a level load leaves them: no toggle either way.
		Engine.RunSeconds(1.1f);
		g.hideMenuWithSelectivePause(false, true, true);
		g.togglePause();
		Engine.RunSeconds(1.1f);
		Assert.False(g.isGamePaused);
		Assert.True(g.isPlayerPaused);
		Assert.Equal(0f, Panel("Panel - Main").alpha);
		TestHost.AssertClean();
	}

	[Fact]
	public void RemovePanelKeepsEachPanelWithItsScaleFlag()
	{
		TestHost.NewGame();
		SparkleGameManager g = SparkleGameManager.instance;
		UIPanel plain = Scenes.Panel("Panel - Plain", GameObject.Find("GameMenu"));
		UIPanel scaled = Scenes.Panel("Panel - Scaled", GameObject.Find("GameMenu"));
		plain.alpha = scaled.alpha = 1;
		g.addPanel(plain, false);
		g.addPanel(scaled, true);
		g.removePanel(plain);

		g.hideMenuWithSelectivePause(false, true, true);
		Engine.RunSeconds(1);
		// The scaled panel keeps its own flag: it shrinks as it fades.
		Assert.Equal(0f, scaled.alpha);
		Assert.Equal(Vector3.zero, scaled.transform.localScale);
		// The removed one is no longer faded.
		Assert.Equal(1f, plain.alpha);
		TestHost.AssertClean();
	}
}
