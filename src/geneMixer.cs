/*
 * Lets the player spend red, green and blue points on a new gene. Init reads the player's points
 * and sets how many must be spent, at least 3. The up and down methods move one point at a time
 * between "available" and "selected" and call updateLabels. updateLabels recomputes the preview
 * colour, canFuse, the labels and the stat bonuses. Update shows the create button only while
 * canFuse is true. createGene turns the selection into a Gene, adds it to the genotype, takes the
 * points from the player, recalculates stats and unlocks achievements. Init has to run before the
 * up/down methods, because it resets the counters.
 */
using UnityEngine;
using System.Collections;

public class geneMixer : MonoBehaviour {
	[System.Serializable]
	public class Stats{
		public UILabel statAttack;
		public UILabel statDefence;
		public UILabel statSpeed;
		public UILabel statThrotle;
		public UILabel statAgility;
		public UILabel statStreamlining;
		public UILabel statAbsorptionRange;
		public UILabel statAbsorptionFrequency;
		public int attack;
		public int defence;
		public int speed;
		public int throtle;
		public int agility;
		public int streamlining;
		public int absorptionRange;
		public int absorptionFrequency;
	}
	/// <summary>
	/// UpdateText reads index 0 as red, 1 as green and 2 as blue.
	/// </summary>
	public Stats[] stats = new Stats[3];
	 
	public UISprite newGeneColorSprite;
	public ParticleSystem geneColorParticles;
	public UIPanel myPanel;
	public UIPanel genLabPanel;

	/// <summary>
	/// The colour preview; createGene copies it with alpha 0.45.
	/// </summary>
	Color newGeneColor = new Color(0,0,0);
	bool canFuse;
	
	// ui thingz
	public	UILabel greenAvailable;
	public	UILabel redAvailable;
	public	UILabel blueAvailable;
	
	public	UILabel greenSelected;
	public	UILabel redSelected;
	public	UILabel blueSelected;
	
	public	UILabel statAttack;
	public	UILabel statDefence;
	public	UILabel statSpeed;
	public	UILabel statThrotle;
	public	UILabel statAgility;
	public	UILabel statStreamlining;
	public	UILabel statAbsorptionRange;
	public	UILabel statAbsorptionFrequency;

	public	UISprite statAttackSignature;
	public	UISprite statDefenceSignature;
	public	UISprite statSpeedSignature;
	public	UISprite statThrotleSignature;
	public	UISprite statAgilitySignature;
	public	UISprite statStreamliningSignature;
	public	UISprite statAbsorptionRangeSignature;
	public	UISprite statAbsorptionFrequencySignature;
	public	UILabel neededPointsLabel;

	public	UnityEngine.GameObject createButton;

	// variables for the gui elements
	int playerRedElements;
	int playerGreenElements;
	int playerBlueElements;
	
	int redElementsToAdd = 0;
	int greenElementsToAdd = 0;
	int blueElementsToAdd = 0;
	
	/// <summary>
	/// Points still to be chosen. It counts down from neededPointsBase as points are selected, and
	/// fusing is allowed only at 0.
	/// </summary>
	int neededPoints;

	float attackBonus = 0;
	float defenceBonus = 0;
	float speedBonus = 0;
	float throtleBonus = 0;
	float agilityBonus = 0;
	float frictionBonus = 0;

	float eatFrequencyBonus = 0;
	float eatRangeBonus = 0;

	/// <summary>
	/// Points required for this gene, fixed in Init and used as the divisor for every bonus.
	/// </summary>
	int neededPointsBase;

	void Start(){
		this.Init(); 
	}

	/// <summary>
	/// Toggles the button only when its state differs from canFuse, so SetActive is not called
	/// every frame.
	/// </summary>
	void Update(){
		if(this.createButton)
		{
			if(this.canFuse && this.createButton.activeInHierarchy == false)
			{
				this.createButton.SetActive(true);
			}
			if(!this.canFuse && this.createButton.activeInHierarchy == true)
			{
				this.createButton.SetActive(false);
			}
		}
	}
	 
	/// <summary>
	/// Copies the player's experience into local counters; nothing is taken from the player until
	/// createGene.
	/// </summary>
	public void Init(){
		this.playerRedElements = SparkleGameManager.instance.currentGameBlock.player.redExperience;
		this.playerGreenElements = SparkleGameManager.instance.currentGameBlock.player.greenExperience;
		this.playerBlueElements = SparkleGameManager.instance.currentGameBlock.player.blueExperience;
		
		this.redElementsToAdd = 0;
		this.greenElementsToAdd = 0;
		this.blueElementsToAdd = 0;
		
		// The cast truncates: level 9 gives 4.5, which becomes 4.
		this.neededPoints = (int)(SparkleGameManager.instance.currentGameBlock.player.level * 0.5f); 

		// The floor is 3, so level 5 (2.5, truncated to 2) still needs 3 points.
		if(this.neededPoints < 3)
			this.neededPoints = 3;
 

		this.neededPointsBase = neededPoints;
		
		this.updateLabels();
		
		// Starts the preview as translucent white, as updateLabels shows it while nothing is chosen.
		this.newGeneColorSprite.color = new Color(1,1,1,0.3f);
		var psMain = this.geneColorParticles.main;
		psMain.startColor = new Color(1,1,1,0.3f);
	}

	/// <summary>
	/// Refuses once neededPoints is 0, so the selected total never goes above neededPointsBase.
	/// When a point is refused, the error sound plays and nothing changes.
	/// </summary>
	public void upGreen(){
		if(this.playerGreenElements > 0 && this.neededPoints > 0)
		{
			this.playerGreenElements--;
			this.greenElementsToAdd++;
			this.neededPoints--;
			this.updateLabels();
		}   
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	/// <summary>
	/// Returns one selected point; with none selected it only plays the error sound.
	/// </summary>
	public void downGreen(){
		if(this.greenElementsToAdd > 0)
		{
			this.playerGreenElements++;
			this.greenElementsToAdd--;
			this.neededPoints++;
			this.updateLabels();
		}
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	public void upRed(){
		if(this.playerRedElements > 0 && this.neededPoints > 0)
		{
			this.playerRedElements--;
			this.redElementsToAdd++;
			this.neededPoints--;
			this.updateLabels();
		}
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	public void downRed(){
		if(this.redElementsToAdd > 0)
		{
			this.playerRedElements++;
			this.redElementsToAdd--;
			this.neededPoints++;
			this.updateLabels();
		}
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	public void upBlue(){
		if(this.playerBlueElements > 0 && this.neededPoints > 0)
		{
			this.playerBlueElements--;
			this.blueElementsToAdd++;
			this.neededPoints--;
			this.updateLabels();
		}  
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	public void downBlue(){
		if(this.blueElementsToAdd > 0)
		{
			this.playerBlueElements++;
			this.blueElementsToAdd--;
			this.neededPoints++;
			this.updateLabels();
		}
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

	}
	

	/// <summary>
	/// Guarded by canFuse, which updateLabels sets only when neededPoints has reached 0.
	/// </summary>
	public void createGene(){  
		if(!this.canFuse)
		{
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play error sound

			return;
		}
		else
			soundPlayer.instance.playSound(SparkleData.instance.data.createGeneSFX,soundPlayer.instance.defaultSettings,Vector3.zero); //play create gene sound

		// The points are spent once, so a second press while the panel fades out is refused.
		this.canFuse = false;

		// When both the player and the world are paused, the gene lab panel fades in as this panel
		// fades out; otherwise only this panel fades out.
		if(SparkleGameManager.instance.isPlayerPaused && SparkleGameManager.instance.isWorldPaused)
		{
			StartCoroutine(SparkleGame.Utilities.fadeInWindow(genLabPanel, 3, true));
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(this.myPanel, 3, true));
		}
		else{
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(this.myPanel, 3, true));
		}
		Debug.Log("Creating gene..."); 

		SparkleGame.Gene myGene = new SparkleGame.Gene();

		// The preview colour plus a fixed alpha, e.g. 2 red and 1 green gives (0.667, 0.333, 0,
		// 0.45).
		Color tempColor = this.newGeneColor;
			tempColor.a = 0.45f;
		myGene.color = tempColor;

		myGene.blueAmount = this.blueElementsToAdd;
		myGene.greenAmount = this.greenElementsToAdd;
		myGene.redAmount = this.redElementsToAdd;  

		// updateLabels has already divided each bonus by neededPointsBase. A bonus of 6 with a
		// base of 3 is stored as 6/3.
		myGene.stats.attack = attackBonus;
		myGene.stats.defence = defenceBonus;
		myGene.stats.speed = speedBonus;
		myGene.stats.throtle = throtleBonus;
		myGene.stats.agility = agilityBonus;
		myGene.stats.friction =  frictionBonus;
		myGene.stats.absorptionDelay = eatFrequencyBonus;
		myGene.stats.absorptionRange = eatRangeBonus;

		// add gene to the list 
		SparkleGameManager.instance.currentGameBlock.player.genotype.Add(myGene);

		// Runs after the gene is added, so the new gene's stats are part of the recalculation.
		SparkleGame.sMath.calculateCurrentPlayerStats();

		
		// The points are deducted here, after the gene is stored; until this point only local
		// counters changed.
		SparkleGameManager.instance.currentGameBlock.player.greenExperience -= this.greenElementsToAdd;
		SparkleGameManager.instance.currentGameBlock.player.redExperience -= this.redElementsToAdd;
		SparkleGameManager.instance.currentGameBlock.player.blueExperience -= this.blueElementsToAdd;
		
		SparkleGameManager.instance.currentGameBlock.player.usedRedPoints += this.redElementsToAdd;
		SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints += this.greenElementsToAdd;
		SparkleGameManager.instance.currentGameBlock.player.usedBluePoints += this.blueElementsToAdd;
   
		
		
		
		// Each gene uses one level; printStats shows the level-up button while usedLevels is below
		// level.
		SparkleGameManager.instance.currentGameBlock.player.usedLevels++;
		SparkleGame.sMath.calculatePlayerMutation();

		SparkleController.currentPlayer.player.checkSkills();

		SparkleGameManager.instance.checkLvlHUDButton();
		SparkleGame.sMath.updatePlayerTail();
		
		GameObject.Instantiate(SparkleData.instance.data.FX_levelUp, SparkleController.currentPlayer.transform.position, Quaternion.identity);

		// The tutorial step starts only while that tutorial's gene stage is active.
		if(DialogQuest.Instance.TutorialGeneIsActve())
		{
			StartCoroutine(continueTutorial());
		}

		// At least neededPointsBase (3 or more) points are spent, so if two colours are 0 the
		// third is not; each "Factor" achievement means a single-colour gene.
		if(myGene.blueAmount == 0 && myGene.greenAmount == 0)
		{
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.RedFactor);
		}
		if(myGene.blueAmount == 0 && myGene.redAmount == 0)
		{
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.GreenFactor);
		}
		if(myGene.redAmount == 0 && myGene.greenAmount == 0)
		{
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.BlueFactor);
		}

		// All three colours in one gene.
		if(myGene.redAmount != 0 && myGene.greenAmount != 0 && myGene.blueAmount != 0)
		{
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Dappled);
		}

		// Equality, so this fires only on the call that brings the genotype to exactly 50 genes.
		if(SparkleGameManager.instance.currentGameBlock.player.genotype.Count == 50)
		{
			SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Genecitist);
		}
		  
		// check for the balance trait
		int totalUsedBluePoints = SparkleGameManager.instance.currentGameBlock.player.usedBluePoints;
		int totalUsedGreenPoints = SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints;
		int totalUsedRedPoints = SparkleGameManager.instance.currentGameBlock.player.usedRedPoints;

		// Totals over all genes made so far; this gene's points were just added, so the sum is
		// above 0.
		int totalAmountOfPointsUsed = totalUsedBluePoints + totalUsedGreenPoints + totalUsedRedPoints;

		// Rounded, so a 99.6% share already counts as 100: 996 red of 1000 gives 99.6, which
		// rounds to 100.
		int redPercentage = Mathf.RoundToInt((totalUsedRedPoints/(float)totalAmountOfPointsUsed) * 100);
		int greenPercentage = Mathf.RoundToInt((totalUsedGreenPoints/(float)totalAmountOfPointsUsed) * 100);
		int bluePercentage = Mathf.RoundToInt((totalUsedBluePoints/(float)totalAmountOfPointsUsed) * 100);

		Debug.LogError(totalAmountOfPointsUsed);
		Debug.LogError(redPercentage + greenPercentage + bluePercentage);

		// The "Madness" achievements need 50 or more genes and a single colour making up all, or
		// nearly all, of the points used.
		if(SparkleGameManager.instance.currentGameBlock.player.genotype.Count >= 50) 
		{
			if(redPercentage == 100)
			{
				// unlock magenet red achievment
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.RedMadness);
			}
			if(greenPercentage == 100)
			{
				//unlock magnet green achievment
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.GreenMadness);
			}
			if(bluePercentage == 100)
			{
				// unlock magnet blue achievment
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.BlueMadness);
			}
		}
		 
		
	}

	/// <summary>
	/// All the work runs before the first yield, so it happens as soon as StartCoroutine is called.
	/// </summary>
	IEnumerator continueTutorial(){

		SparkleGameManager.instance.SetVisibleUnusedPanels(false);
		SparkleGame.Utilities.startConversation("T5");
		yield return null;

	}
	
	/// <summary>
	/// Called after every change to the selection, so canFuse, the labels and the bonuses always
	/// match the counters.
	/// </summary>
	void updateLabels(){

		// When no points are chosen this is 0, so the colour channels become NaN; the preview
		// then shows translucent white instead.
		float totalElementsToAdd = (this.greenElementsToAdd + this.redElementsToAdd + this.blueElementsToAdd);

		// Each channel is that colour's share of the selection, e.g. 2 red and 1 green gives
		// (0.667, 0.333, 0).
		this.newGeneColor = new Color(
			(this.redElementsToAdd/totalElementsToAdd),    
			(this.greenElementsToAdd/totalElementsToAdd), 
			(this.blueElementsToAdd/totalElementsToAdd));
		if(totalElementsToAdd == 0)
			this.newGeneColor = new Color(1,1,1,0.3f);
		
		this.newGeneColorSprite.color  = this.newGeneColor;
		this.geneColorParticles.startColor = this.newGeneColor;
		
		// canFuse is true exactly when every required point has been chosen.
		if(this.neededPoints <= 0)
		{
			this.canFuse = true;
		}
		else
		{
			this.canFuse = false;
		}
		
		this.neededPointsLabel.text = string.Empty + this.neededPoints;
		
		this.greenAvailable.text = string.Empty + this.playerGreenElements;
		this.redAvailable.text = string.Empty + this.playerRedElements;
		this.blueAvailable.text = string.Empty + this.playerBlueElements;
		
		this.greenSelected.text = string.Empty + this.greenElementsToAdd;
		this.redSelected.text = string.Empty + this.redElementsToAdd;
		this.blueSelected.text = string.Empty + this.blueElementsToAdd;
		
		// Each bonus is the sum of the per-colour level-up bonus times the points chosen for that
		// colour. It is then divided by neededPointsBase. For example, blue attack 2 and red
		// attack 1 with 2 blue and 1 red gives 5, and 5/3 is about 1.67.
		this.attackBonus = (SparkleData.instance.data.blueLevelUpBonus.attack * this.blueElementsToAdd) 
			+ (SparkleData.instance.data.redLevelUpBonus.attack * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.attack * this.greenElementsToAdd);
		this.attackBonus = this.attackBonus/this.neededPointsBase;
			
		
		this.defenceBonus = (SparkleData.instance.data.blueLevelUpBonus.defence * this.blueElementsToAdd)				
			+ (SparkleData.instance.data.redLevelUpBonus.defence * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.defence * this.greenElementsToAdd);
		this.defenceBonus = this.defenceBonus/this.neededPointsBase;
			
			
		this.speedBonus = (SparkleData.instance.data.blueLevelUpBonus.speed * this.blueElementsToAdd)				
			+ (SparkleData.instance.data.redLevelUpBonus.speed * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.speed * this.greenElementsToAdd);
		this.speedBonus = this.speedBonus/this.neededPointsBase;
			
			
		this.throtleBonus = (SparkleData.instance.data.blueLevelUpBonus.throtle * this.blueElementsToAdd)				
			+ (SparkleData.instance.data.redLevelUpBonus.throtle * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.throtle * this.greenElementsToAdd);
		this.throtleBonus = this.throtleBonus/this.neededPointsBase;

		
		this.agilityBonus = (SparkleData.instance.data.blueLevelUpBonus.agility * this.blueElementsToAdd)				
			+ (SparkleData.instance.data.redLevelUpBonus.agility * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.agility * this.greenElementsToAdd);
		this.agilityBonus = this.agilityBonus/this.neededPointsBase;
		
		this.frictionBonus = (SparkleData.instance.data.blueLevelUpBonus.friction * this.blueElementsToAdd)				
			+ (SparkleData.instance.data.redLevelUpBonus.friction * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.friction * this.greenElementsToAdd);
		this.frictionBonus = this.frictionBonus/this.neededPointsBase;
			
		this.eatFrequencyBonus = (SparkleData.instance.data.blueLevelUpBonus.absorptionDelay * this.blueElementsToAdd) 
			+ (SparkleData.instance.data.redLevelUpBonus.absorptionDelay * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.absorptionDelay * this.greenElementsToAdd);
		this.eatFrequencyBonus = this.eatFrequencyBonus/this.neededPointsBase;
		 
			
		this.eatRangeBonus = (SparkleData.instance.data.blueLevelUpBonus.absorptionRange * this.blueElementsToAdd) 
			+ (SparkleData.instance.data.redLevelUpBonus.absorptionRange * this.redElementsToAdd)
				+ (SparkleData.instance.data.greenLevelUpBonus.absorptionRange * this.greenElementsToAdd);  
		this.eatRangeBonus = this.eatRangeBonus/this.neededPointsBase;

		UpdateText();
	}


	/// <summary>
	/// Shows each colour's contribution on its own, before the division by neededPointsBase.
	/// </summary>
	void UpdateText ()
	{
		//RED
		stats[0].statAttack.text = GetText(SparkleData.instance.data.redLevelUpBonus.attack * this.redElementsToAdd);
		stats[0].statDefence.text = GetText(SparkleData.instance.data.redLevelUpBonus.defence * this.redElementsToAdd);
		// Speed, throttle and the absorption values are multiplied by 10 for display, agility and
		// friction by 100. For example, agility 0.02 with 2 points gives 0.04*100 = 4, shown as
		// "+4".
		stats[0].statSpeed.text = GetText(SparkleData.instance.data.redLevelUpBonus.speed * this.redElementsToAdd * 10);
		stats[0].statThrotle.text = GetText(SparkleData.instance.data.redLevelUpBonus.throtle * this.redElementsToAdd * 10);
		stats[0].statAgility.text = GetText(SparkleData.instance.data.redLevelUpBonus.agility * this.redElementsToAdd * 100);
		stats[0].statStreamlining.text = GetText(SparkleData.instance.data.redLevelUpBonus.friction * this.redElementsToAdd * 100);
		stats[0].statAbsorptionFrequency.text = GetText(SparkleData.instance.data.redLevelUpBonus.absorptionDelay * this.redElementsToAdd * 10);
		stats[0].statAbsorptionRange.text = GetText(SparkleData.instance.data.redLevelUpBonus.absorptionRange * this.redElementsToAdd * 10);

		//GREEN
		stats[1].statAttack.text = GetText(SparkleData.instance.data.greenLevelUpBonus.attack * this.greenElementsToAdd);
		stats[1].statDefence.text = GetText(SparkleData.instance.data.greenLevelUpBonus.defence * this.greenElementsToAdd);
		stats[1].statSpeed.text = GetText(SparkleData.instance.data.greenLevelUpBonus.speed * this.greenElementsToAdd * 10);
		stats[1].statThrotle.text = GetText(SparkleData.instance.data.greenLevelUpBonus.throtle * this.greenElementsToAdd * 10);
		stats[1].statAgility.text = GetText(SparkleData.instance.data.greenLevelUpBonus.agility * this.greenElementsToAdd * 100);
		stats[1].statStreamlining.text = GetText(SparkleData.instance.data.greenLevelUpBonus.friction * this.greenElementsToAdd * 100);
		stats[1].statAbsorptionFrequency.text = GetText(SparkleData.instance.data.greenLevelUpBonus.absorptionDelay * this.greenElementsToAdd * 10);
		stats[1].statAbsorptionRange.text = GetText(SparkleData.instance.data.greenLevelUpBonus.absorptionRange* this.greenElementsToAdd * 10);

		//BLUE
		stats[2].statAttack.text = GetText(SparkleData.instance.data.blueLevelUpBonus.attack * this.blueElementsToAdd);
		stats[2].statDefence.text = GetText(SparkleData.instance.data.blueLevelUpBonus.defence * this.blueElementsToAdd);
		stats[2].statSpeed.text = GetText(SparkleData.instance.data.blueLevelUpBonus.speed * this.blueElementsToAdd * 10);
		stats[2].statThrotle.text = GetText(SparkleData.instance.data.blueLevelUpBonus.throtle * this.blueElementsToAdd * 10);
		stats[2].statAgility.text = GetText(SparkleData.instance.data.blueLevelUpBonus.agility * this.blueElementsToAdd * 100);
		stats[2].statStreamlining.text = GetText(SparkleData.instance.data.blueLevelUpBonus.friction * this.blueElementsToAdd * 100);
		stats[2].statAbsorptionFrequency.text = GetText(SparkleData.instance.data.blueLevelUpBonus.absorptionDelay * this.blueElementsToAdd * 10);
		stats[2].statAbsorptionRange.text = GetText(SparkleData.instance.data.blueLevelUpBonus.absorptionRange* this.blueElementsToAdd * 10);
	}
	/// <summary>
	/// Rounds, then drops the sign: -2.6 rounds to -3 and is shown as "+3". Zero is shown as "0"
	/// with no plus.
	/// </summary>
	string GetText(float value)
	{
		int retVal = Mathf.Abs(Mathf.RoundToInt(value));
		if (retVal == 0)
			return (retVal.ToString());
		else
			return ("+" + retVal);
	}
}
