/*
 * Tests the gene mixer. OpenMixer resets the host, enters a level and gives the level's player a
 * level and five points of each colour. It then shows the level-up HUD button, clicks it and waits
 * a second for the panel. The static fields keep that player and the mixer for the assertions.
 * Buttons are clicked by name. The needed-points label, the create button and the genotype show
 * whether a gene was paid for, and the new gene drives stats, type, skill, tail, save slot and
 * labels.
 */
using SparkleGame;
using UnityEngine;
using Xunit;

public class J14GeneMixerTests
{
	static Player player;
	static geneMixer mixer;

	// A creature in play with earned levels: the level-up HUD button, shown as a level-up shows
	// it, pauses and opens the gene mixer.
	static void OpenMixer(int level)
	{
		TestHost.Reset();
		TestHost.ToLevel();
		player = SparkleGameManager.instance.currentGameBlock.player;
		player.level = level;
		player.redExperience = 5;
		player.greenExperience = 5;
		player.blueExperience = 5;
		// GameObject.Find only returns active objects, so the button must be shown before it is
		// clicked by name.
		SparkleGameManager.instance.checkLvlHUDButton();
		Click("HUD - LevelUp");
		Engine.RunSeconds(1);
		mixer = SparkleGameManager.PanelGeneMixer.GetComponentInChildren<geneMixer>();
	}

	static void Click(string name, int times = 1)
	{
		for (int i = 0; i < times; i++)
			Scenes.Click(GameObject.Find(name));
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void J14_PaidPointsMakeAGeneThatSetsStatsColourAndLabels()
	{
		OpenMixer(8);
		Assert.True(SparkleGameManager.instance.isPlayerPaused);
		Assert.True(SparkleGameManager.PanelGeneMixer.IsVisible());
		// At level 8 the cost is 4, while at level 2 the later test expects the floor of 3.
		Assert.Equal("4", Text("Label_neededPoints"));
		Assert.False(mixer.createButton.activeSelf);

		// 3 red plus 1 blue pays the 4, so needed points drop to 0 and available red falls from 5
		// to 2.
		Click("Button - upRed", 3);
		Click("Button - upBlue");
		Engine.Frame();
		Assert.Equal("0", Text("Label_neededPoints"));
		Assert.Equal("2", Text("Label_redAvailable"));
		Assert.True(mixer.createButton.activeSelf);
		Click("Button - CreateGene");
		Engine.Frame();

		Gene g = Assert.Single(player.genotype);
		// The colour channels are each colour's share of the cost, 3/4 red and 1/4 blue, with
		// alpha 0.45.
		Assert.Equal(new Color(0.75f, 0, 0.25f, 0.45f), g.color);
		Assert.Equal(new[] { 3, 0, 1 }, new[] { g.redAmount, g.greenAmount, g.blueAmount });
		// Each bonus is averaged over the cost.
		Assert.Equal(2 * 3 / 4f, g.stats.attack, 4);
		Assert.Equal(1 + g.stats.attack, player.stats.attack, 4);
		// Running the stat calculation twice must not add the gene again, so attack stays at 1
		// plus the gene's bonus.
		sMath.calculateCurrentPlayerStats();
		sMath.calculateCurrentPlayerStats();
		Assert.Equal(1 + g.stats.attack, player.stats.attack, 4);
		Assert.Equal(2, player.redExperience);
		Assert.Equal(1, player.usedLevels);
		Assert.Equal(sparkleType.Red, player._type);
		Assert.True(SparkleController.CurrentSparklePlayer.GetComponent<speedBurst>().enabled);
		Assert.StartsWith("redTail", SparkleController.currentPlayer.GetComponent<SparkleTail>().chains[0].name);
		Assert.Single(JsonUtility.FromJson<saveGameBlock>(PlayerPrefs.GetString("Slot_0")).player.genotype);

		Assert.Equal("LEVEL: 8", Text("Label_level"));
		Assert.Equal("7", Text("Label_aminoLeft"));
		Assert.Equal("Red %: 75", Text("Label_redPercent"));
		// Bar width is attack over 20, scaled to 340, plus 8.
		Assert.Equal((int)(g.stats.attack / 20 * 340) + 8, GameObject.Find("StatLabel_attack/bar_fill").GetComponent<UISprite>().width);
		Renderer[] dots = GameObject.Find("genotypePlanesRoot").GetComponentsInChildren<Renderer>();
		// The first genotype dot takes the gene's colour, the second is white and the ninth black.
		Assert.Equal(g.color, dots[0].material.GetColor("_Color"));
		Assert.Equal(Color.white, dots[1].material.GetColor("_Color"));
		Assert.Equal(Color.black, dots[8].material.GetColor("_Color"));
		TestHost.AssertClean();
	}

	[Fact]
	public void CostIsAtLeast3_CreateOnlyWhenPaid_ATieMutatesBlue()
	{
		OpenMixer(2);
		Assert.Equal("3", Text("Label_neededPoints"));

		// Up, up and down red plus one green pay only 2 of 3, so the create button is hidden and a
		// direct click on it makes nothing.
		Click("Button - upRed", 2);
		Click("Button - downRed");
		Click("Button - upGreen");
		Engine.Frame();
		Assert.False(mixer.createButton.activeSelf);
		Scenes.Click(mixer.createButton);
		Assert.Empty(player.genotype);

		// Two blue give 1-1-1, and with the colours tied the type becomes Blue.
		Click("Button - upBlue", 2);
		Assert.Equal("1", Text("Label_blueSelected"));
		Engine.Frame();
		// Clicked again while the panel fades out: still one gene.
		Click("Button - CreateGene", 2);
		Gene g = Assert.Single(player.genotype);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { g.redAmount, g.greenAmount, g.blueAmount });
		Assert.Equal(sparkleType.Blue, player._type);
		Assert.True(SparkleController.CurrentSparklePlayer.GetComponent<elementSwallow>().enabled);
		// This gene unlocks achievement 17 while 14 stays locked.
		Assert.True(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[17].unlocked);
		Assert.False(SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[14].unlocked);

		// Back in the lab, its level-up button opens the mixer for the level left, whose back
		// button returns to the lab.
		Engine.RunSeconds(1);
		// The lab panel is back at full alpha once the mixer closes, and the lab's level-up button
		// drops it to 0 while the mixer is open.
		Assert.Equal(1f, SparkleGameManager.PanelGenlab.alpha);
		Click("Button - LevelUp");
		Engine.RunSeconds(1);
		Assert.Equal(0f, SparkleGameManager.PanelGenlab.alpha);
		Assert.Equal("3", Text("Label_neededPoints"));
		Click("Button - MixerBack");
		Engine.RunSeconds(1);
		Assert.Equal(1f, SparkleGameManager.PanelGenlab.alpha);
		Assert.False(SparkleGameManager.PanelGeneMixer.IsVisible());
		TestHost.AssertClean();
	}
}
