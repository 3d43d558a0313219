/*
 * Fills the player stats screen from SparkleGameManager and SparkleData. It shows gene colour
 * percentages, levels not yet used, element counts, experience and a bar for each stat. The
 * level-up button is shown while any level is left to spend. Nothing happens until updateLabels is
 * called, and only while SparkleGameManager.instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class printStats : MonoBehaviour {
	public List<GameObject> statsBarsRoots = new List<GameObject>();
	public GameObject lvlUpButton;

	public UILabel aminoLeft;
	public UILabel level;
	public UILabel greenCount;
	public UILabel blueCount;
	public UILabel redCount;
	public UILabel overallExperience;
	public UILabel geneRedPercent;
	public UILabel geneGreenPercent;
	public UILabel geneBluePercent;
 
	public void updateLabels(){

		if(SparkleGameManager.instance != null){

			float totalUsedPoints = SparkleGameManager.instance.currentGameBlock.player.usedBluePoints + SparkleGameManager.instance.currentGameBlock.player.usedRedPoints + SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints;





			if(totalUsedPoints > 0) // to prevent Nan error when dividing by 0
			{
				// Each share is rounded on its own, so the three may not add up to 100; 1, 1, 1
				// gives 33 each.
				this.geneRedPercent.text = "Red %: " + Mathf.RoundToInt((SparkleGameManager.instance.currentGameBlock.player.usedRedPoints/totalUsedPoints)*100);
				this.geneGreenPercent.text = "Green %: " + Mathf.RoundToInt((SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints/totalUsedPoints)*100);
				this.geneBluePercent.text = "Blue %: " + Mathf.RoundToInt((SparkleGameManager.instance.currentGameBlock.player.usedBluePoints/totalUsedPoints)*100);
			}
			else
			{
				this.geneRedPercent.text = "Red %: 0";
				this.geneGreenPercent.text = "Green %: 0";
				this.geneBluePercent.text = "Blue %: 0";
			}



			// Levels not yet turned into genes; createGene raises usedLevels by one for each gene.
			this.aminoLeft.text = string.Empty + (SparkleGameManager.instance.currentGameBlock.player.level - SparkleGameManager.instance.currentGameBlock.player.usedLevels);
			this.level.text = "LEVEL: " + (SparkleGameManager.instance.currentGameBlock.player.level);
			
			// A bar is 340 pixels at its full range, plus a fixed 8 so that a zero value still
			// shows a sliver.
			int widthRoot = 340;
			int extra = 8;
			int delta;
			float total = 0;
			float cur = 0;
				
			//BARS
			for(int i = 0; i < statsBarsRoots.Count; i++){
				var root = statsBarsRoots[i];
				// Transform.Find without a slash looks only at direct children, so each root needs
				// a child named "bar_fill".
				var sprite = root.transform.Find("bar_fill").GetComponent<UISprite>();
				// Bars are matched by their GameObject name; a root whose name matches no case
				// keeps its current width.
				switch(root.name){
					case "StatLabel_absorptionFrequency":
						total = (SparkleData.instance.data.realMaxStats.absorptionDelay);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.absorptionDelay - SparkleData.instance.data.initialStats.absorptionDelay);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						// Width is the gain over the initial stat as a fraction of realMaxStats.
						// For example, max attack 20, current 15 and initial 5 give 10/20*340 =
						// 170, so the width is 178. Both values are made positive first, so a stat
						// that decreases still grows its bar.
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_attack":
						total = (SparkleData.instance.data.realMaxStats.attack);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.attack - SparkleData.instance.data.initialStats.attack);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_defence":
						total = (SparkleData.instance.data.realMaxStats.defence);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.defence - SparkleData.instance.data.initialStats.defence);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_friction":
						total = (SparkleData.instance.data.realMaxStats.friction);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.friction - SparkleData.instance.data.initialStats.friction);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_absorptionRange":
						total = (SparkleData.instance.data.realMaxStats.absorptionRange);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.absorptionRange - SparkleData.instance.data.initialStats.absorptionRange);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_speed":
						total = (SparkleData.instance.data.realMaxStats.speed);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.speed - SparkleData.instance.data.initialStats.speed);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_throtle":
						total = (SparkleData.instance.data.realMaxStats.throtle);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.throtle - SparkleData.instance.data.initialStats.throtle);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
					case "StatLabel_agility":
						total = (SparkleData.instance.data.realMaxStats.agility);
						cur = (SparkleGameManager.instance.currentGameBlock.player.stats.agility - SparkleData.instance.data.initialStats.agility);
						if(total < 0)
							total *= -1;
						if(cur < 0)
							cur *= -1;
						delta = (int)((cur/total)*widthRoot);
						sprite.width = delta+extra;
						break;
				}
			}
			this.greenCount.text = "Green elements: " + SparkleGameManager.instance.currentGameBlock.player.greenExperience;
			this.redCount.text = "Red elements: " + SparkleGameManager.instance.currentGameBlock.player.redExperience;
			this.blueCount.text = "Blue elements: " + SparkleGameManager.instance.currentGameBlock.player.blueExperience;
			// The target is the experience curve evaluated at the next level, truncated to an int.
			this.overallExperience.text = "Experience: " + SparkleGameManager.instance.currentGameBlock.player.lifeTimeAbsorption + "/" + (int)SparkleData.instance.data.experienceCurve.Evaluate(SparkleGameManager.instance.currentGameBlock.player.level + 1);

			//CHECK LEVEL UP
			if(SparkleGameManager.instance.currentGameBlock.player.usedLevels < SparkleGameManager.instance.currentGameBlock.player.level)
				lvlUpButton.SetActive(true);
			else
				lvlUpButton.SetActive(false);
		}
	} 
}
