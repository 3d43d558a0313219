using UnityEngine;

// 04_gameMenu, the genes part: the level-up HUD button, the gene lab (stats window and genotype
// helix) with its entry in the main menu, and the gene mixer.
public static partial class Scenes
{
	static readonly string[] statBars = { "StatLabel_attack", "StatLabel_defence", "StatLabel_speed", "StatLabel_throtle", "StatLabel_agility", "StatLabel_friction", "StatLabel_absorptionRange", "StatLabel_absorptionFrequency" };

	static partial void GameMenuGenes(GameObject menu)
	{
		// The lab's entry in the main menu. The lab's level-up button fades it out, so its window
		// stays on to keep that button's fades running.
		UIPanel genlab = Panel("Panel - Genlab", menu);
		genlab.dontDisactiveOnFade = true;
		genlab.gameObject.AddComponent<AddUIPanel>();
		GameObject labWindow = genlab.transform.GetChild(0).gameObject;
		UIPanel main = menu.transform.Find("Panel - Main").GetComponent<UIPanel>();
		MenuEntry(Make("Button - Genlab_n", main.transform.GetChild(0).gameObject), menu.GetComponent<menuDITracker>(), genlab, main);
		// Back and the pad's Menu leave it for the main menu.
		menu.transform.Find("Panel - Back/Window/Button - Back_n").GetComponent<UI_setWindowPanel>().panelsToHide.Add(genlab);
		universalControllerInputs pad = menu.GetComponent<universalControllerInputs>();
		pad.panelsToHide.Add(genlab);
		pad.useScale.Add(false);

		// The HUD button shows while earned levels wait to become genes; from play it pauses and
		// opens the mixer, then fills it and the lab.
		GameObject hud = Button("HUD - LevelUp", menu.transform.Find("Panel - GUI").GetChild(0).gameObject, "togglePause").gameObject;
		Label("HUD_leftGenesToAdd", hud, "0");
		UI_setWindowPanel openFromHud = hud.AddComponent<UI_setWindowPanel>();
		openFromHud.useScale = true;
		hud.AddComponent<GeneMixerUpdate>();
		Message(hud, hud, "InitGene");

		printStats stats = Add<printStats>("Window_Stats", labWindow);
		stats.aminoLeft = Label("Label_aminoLeft", stats.gameObject, "");
		stats.level = Label("Label_level", stats.gameObject, "");
		stats.redCount = Label("Label_redCount", stats.gameObject, "");
		stats.greenCount = Label("Label_greenCount", stats.gameObject, "");
		stats.blueCount = Label("Label_blueCount", stats.gameObject, "");
		stats.overallExperience = Label("Label_experience", stats.gameObject, "");
		stats.geneRedPercent = Label("Label_redPercent", stats.gameObject, "");
		stats.geneGreenPercent = Label("Label_greenPercent", stats.gameObject, "");
		stats.geneBluePercent = Label("Label_bluePercent", stats.gameObject, "");
		foreach (string bar in statBars)
		{
			GameObject root = Make(bar, stats.gameObject);
			Add<UISprite>("bar_fill", root);
			stats.statsBarsRoots.Add(root);
		}
		// The level-up button opens the mixer in the lab's place, then fills it.
		stats.lvlUpButton = Make("Button - LevelUp", stats.gameObject);
		UI_setWindowPanel open = stats.lvlUpButton.AddComponent<UI_setWindowPanel>();
		open.useScale = true;
		open.panelsToHide.Add(genlab);
		stats.lvlUpButton.AddComponent<GeneMixerUpdate>();
		Message(stats.lvlUpButton, stats.lvlUpButton, "InitGene");

		genotypeDraw genotype = Add<genotypeDraw>("genotypePlanesRoot", labWindow);
		genotype.initialObject = Make("genePlane", genotype.gameObject);
		Make("geneDot1", genotype.initialObject).AddComponent<MeshRenderer>();
		Make("geneDot2", genotype.initialObject).AddComponent<MeshRenderer>();

		UIPanel panel = Panel("Panel - GeneMixer", menu);
		panel.gameObject.AddComponent<AddUIPanel>();
		open.panel = panel;
		openFromHud.panel = panel;
		GameObject window = panel.transform.GetChild(0).gameObject;
		UI_mixerBackButton back = Add<UI_mixerBackButton>("Button - MixerBack", window);
		back.mixerPanel = panel;
		back.labPanel = genlab;
		geneMixer mixer = Add<geneMixer>("GeneMixer", window);
		mixer.myPanel = panel;
		mixer.genLabPanel = genlab;
		mixer.newGeneColorSprite = Add<UISprite>("Sprite_newGeneColor", window);
		mixer.geneColorParticles = Add<ParticleSystem>("Particles_newGeneColor", window);
		mixer.redAvailable = Label("Label_redAvailable", window, "");
		mixer.greenAvailable = Label("Label_greenAvailable", window, "");
		mixer.blueAvailable = Label("Label_blueAvailable", window, "");
		mixer.redSelected = Label("Label_redSelected", window, "");
		mixer.greenSelected = Label("Label_greenSelected", window, "");
		mixer.blueSelected = Label("Label_blueSelected", window, "");
		mixer.neededPointsLabel = Label("Label_neededPoints", window, "");
		string[] colours = { "Red", "Green", "Blue" };
		for (int i = 0; i < 3; i++)
		{
			GameObject column = Make("Stats" + colours[i], window);
			geneMixer.Stats s = new geneMixer.Stats();
			s.statAttack = Label("attack", column, "");
			s.statDefence = Label("defence", column, "");
			s.statSpeed = Label("speed", column, "");
			s.statThrotle = Label("throtle", column, "");
			s.statAgility = Label("agility", column, "");
			s.statStreamlining = Label("streamlining", column, "");
			s.statAbsorptionRange = Label("absorptionRange", column, "");
			s.statAbsorptionFrequency = Label("absorptionFrequency", column, "");
			mixer.stats[i] = s;
			Message(Make("Button - up" + colours[i], window), mixer.gameObject, "up" + colours[i]);
			Message(Make("Button - down" + colours[i], window), mixer.gameObject, "down" + colours[i]);
		}

		// The create button shows once the gene is paid; it makes the gene, redraws the lab and saves.
		mixer.createButton = Make("Button - CreateGene", window);
		ConfirmLevelUpButton confirm = mixer.createButton.AddComponent<ConfirmLevelUpButton>();
		confirm.geneMixer = mixer;
		confirm.printStat = stats;
		confirm.genotype = genotype;
		Message(mixer.createButton, mixer.createButton, "OnClickLevelUp");
		Hidden(panel);
	}

	static void Message(GameObject button, GameObject target, string functionName)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}
}
