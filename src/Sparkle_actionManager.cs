/*
 * Runs chains of steps in response to scene events. Each sparkleAction holds an ordered list of
 * actionKey steps plus a trigger and optional quest, switch and immune-skill conditions. The Unity
 * callbacks, the conversation handlers and call select chains by trigger or by name and pass each
 * to validateAction, which checks the conditions and either starts the run coroutine or calls a
 * fallback chain by name. run executes one key per frame, waits while the game is paused, and
 * reads and writes shared state on SparkleGameManager, SparkleController and other singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SparkleGame;

/// <summary>
/// One step of a chain: _group picks which block of run handles it, the matching type field picks
/// the operation, and the generic fields below are read according to that pair, for example
/// floatVariable is seconds for a wait key but the transition length for a mecanim key.
/// </summary>
[System.Serializable]
public class actionKey
{
	public string							keyDescription = "Unknown Key";
	
	public actionKeyGroup					_group;
	public mecanimKeyType					_mecanimGroupType;
	public audioKeyType						_audioGroupType;
	public dialogueSystemKeyType			_dialogueGroupType;
	public gameObjectKeyType				_objectGroupType = gameObjectKeyType.disable;
	public particlesKeyType					_particleGroupType;
	public sparkleGameKeyType				_sparkleGroupType = sparkleGameKeyType.setPauseGame;
	public switchKeyType					_switchGroupType;
	public screenFaderKeyType				_screenFaderGroupType;
	public transformKeyType					_transformKeyType;

	public GameObject 						objectToOperate;
	public AudioClip 						audioClipToOperate;
	/// <summary>
	/// Read as wait seconds, crossfade length, alert duration, damage, achievement progress,
	/// emission rate or blink argument, depending on the key type.
	/// </summary>
	public float							floatVariable;
	/// <summary>
	/// For switch keys, intVariable is the switch index and intVariable2 the amount; other keys use
	/// intVariable as a level id, achievement id or quest value.
	/// </summary>
	public int								intVariable = 0;
	public int								intVariable2 = 0;
	/// <summary>
	/// Holds an animator state name, conversation name, quest name, alert text or chain name,
	/// depending on the key type.
	/// </summary>
	public string							textVariable = string.Empty;
	public PixelCrushers.DialogueSystem.QuestState questStateToSet = PixelCrushers.DialogueSystem.QuestState.Active;
	public bool								boolVariable = true;
	public Vector3							vector3Variable = Vector3.zero;
	public Color							colorVariable = Color.white;
	public bool								foldout; 
}

/// <summary>
/// A named, ordered list of keys together with the event that starts it and the conditions
/// validateAction checks before running it.
/// </summary>
[System.Serializable]
public class sparkleAction
{
	/// <summary>
	/// Set while run is working through this chain, so a second start is ignored until the last key
	/// has run or the chain stops at a missing object.
	/// </summary>
	public bool 								isPlaying = false;
	public string 								name = "Unnamed Action";
	public List<actionKey> 						keys = new List<actionKey>();
	/// <summary>
	/// Selects which callback of SparkleActionManager starts this chain; chains started through
	/// call are matched by name and ignore it.
	/// </summary>
	public actionTrigger						trigger = actionTrigger.OnStart;
	
	public bool									switchCondition = false;
	public switchTestType						_conditionType;
	/// <summary>
	/// switchIDCondition indexes currentBlockSwitches of the current game block, and switchIDValue
	/// is the number it is compared with under _conditionType.
	/// </summary>
	public int									switchIDCondition;
	public int									switchIDValue;
	
	/// <summary>
	/// When true, the chain runs only while the quest named questName is exactly in questState.
	/// </summary>
	public bool									questCondition = false;
	public string								questName = "Quest name";
	public PixelCrushers.DialogueSystem.QuestState 						questState = PixelCrushers.DialogueSystem.QuestState.Unassigned;
	// Dialog conditions:
	public string								dialogueConditionName = string.Empty;
	
	/// <summary>
	/// If not empty, names a chain to call on this object when any condition fails.
	/// </summary>
	public string								failureConditionCall = string.Empty;

	/// <summary>
	/// When false, the chain is refused while the current player is under the immune skill.
	/// </summary>
	public bool                                 affectsImmuneSkill = true;

}

[System.Serializable]
public class SparkleActionManager : MonoBehaviour
{
	public List<sparkleAction> actions = new List<sparkleAction>();
    public static bool shouldChangeLevelAfterDialog = false;

    static UILabel _Label_confirmChangeLevel;
    /// <summary>
    /// Looked up by object name on first use and cached; a destroyed cached label tests false and
    /// triggers a new lookup. If no object has that name, GetComponent is called on null and
    /// throws.
    /// </summary>
    public static UILabel Label_confirmChangeLevel
    {
        get
        {
            if (!_Label_confirmChangeLevel)
            {
                _Label_confirmChangeLevel = GameObject.Find("Label_confirmChangeLevel").GetComponent<UILabel>();
            }

            return _Label_confirmChangeLevel;
        }
    }	
	
	/// <summary>
	/// Checks the quest, switch and immune-skill conditions for actions[ID]; a disabled condition
	/// counts as met. All three must hold to start run; otherwise failureConditionCall, when set,
	/// is sent as a call message to the components on this object, which can start a different
	/// chain.
	/// </summary>
	private void validateAction (int ID)
	{
        bool questConditionMet = false;
		bool switchConditionMet = false;
        bool immuneSkillConditionMet = true;
		sparkleAction action = actions[ID];
		
		if(action.questCondition)
		{
			PixelCrushers.DialogueSystem.QuestState currentQuestState = PixelCrushers.DialogueSystem.QuestLog.GetQuestState(action.questName);
			
			if(currentQuestState == action.questState)
			{
				questConditionMet = true;
			}
		}
		else
		{
			questConditionMet = true;
		}
		
		
		
		if(action.switchCondition)
		{
			// switchIDCondition must be a valid index into currentBlockSwitches, or this throws
			// before any condition is decided.
			int switchValue = SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[action.switchIDCondition].intValue;
			
			// Less holds when the switch is below switchIDValue and Higher when above: with
			// switchIDValue 5, a switch of 3 meets Less, 7 meets Higher, and only 5 meets Equal.
			if(action._conditionType == switchTestType.Equal && action.switchIDValue == switchValue)
			{
				switchConditionMet = true;
			}
			
			if(action._conditionType == switchTestType.Less && action.switchIDValue > switchValue)
			{
				switchConditionMet = true;
			}
			
			if(action._conditionType == switchTestType.Higher && action.switchIDValue < switchValue)
			{
				switchConditionMet = true;
			}
			
		}
		else
		{
			switchConditionMet = true;
		}

        // Evaluated even when earlier conditions already failed, so the log line appears whenever
        // the skill blocks the chain.
        if (!action.affectsImmuneSkill && SparkleController.CurrentSparklePlayer.isUnderImmuneSkill)
        {
            immuneSkillConditionMet = false;

            Debug.Log("Player is under Immune Skill - aborting action!");
        }


        if (questConditionMet && switchConditionMet && immuneSkillConditionMet)
		{
			// The coroutine belongs to this component, so Unity stops it if this GameObject is
			// deactivated.
			StartCoroutine(run(ID));
		}
		else
		{
			if(action.failureConditionCall != string.Empty)
			{
				transform.SendMessage("call", action.failureConditionCall);
                
			}

        }
	}
	
	
	/// <summary>
	/// Executes the keys of actions[ID] in order, one per frame. Each pass waits out a game pause,
	/// lets only the block matching the key's _group act, advances, and then either ends after the
	/// last key or yields a frame. isPlaying is cleared at the end of the list and when a
	/// gameObject key has no object.
	/// </summary>
	private IEnumerator run (int ID) // id of the single action to run
	{
        // An empty chain ends here without touching isPlaying, and a chain already in progress is
        // not started a second time in parallel.
        if (actions[ID].isPlaying || actions[ID].keys.Count == 0)
        {
            yield break;
        }

        actions[ID].isPlaying = true;

        sparkleAction action = actions[ID];
		int currentKey = 0;
		while(true)
		{
            // Checked before every key, so a setPauseGame key with boolVariable true stalls the
            // rest of its own chain until something else unpauses the game.
            while (SparkleGameManager.instance.isGamePaused == true)
			{
				yield return null;	
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.wait)
			{
				// WaitForSeconds uses scaled time; after the delay the key matches no other group
				// and only advances the index.
				yield return new WaitForSeconds(action.keys[currentKey].floatVariable);
			}
			
			
			
			if(action.keys[currentKey]._group == actionKeyGroup.gameObject)
			{
				// A missing object stops the whole chain here: later keys are skipped and
				// isPlaying is cleared so the chain can be started again.
				if(action.keys[currentKey].objectToOperate == null)
				{
                    Debug.LogWarning("You are trying to run Action of type Object where object is Missing!");
					actions[ID].isPlaying = false;
					break;
				}
				
				if(action.keys[currentKey]._objectGroupType == gameObjectKeyType.destroy)
				{
					Destroy (action.keys[currentKey].objectToOperate);
				}
				
				if(action.keys[currentKey]._objectGroupType == gameObjectKeyType.disable)
				{
					action.keys[currentKey].objectToOperate.SetActive(false);
				}
				
				if(action.keys[currentKey]._objectGroupType == gameObjectKeyType.enable)
				{
					action.keys[currentKey].objectToOperate.SetActive(true);
				}
				
				if(action.keys[currentKey]._objectGroupType == gameObjectKeyType.spawn)
				{
                     // The copy is placed at this manager's position and rotation, not the source
                     // object's.
                     Instantiate(action.keys[currentKey].objectToOperate, transform.position, transform.rotation);
                }
			}
			
			
			if(action.keys[currentKey]._group == actionKeyGroup.mecanim)
			{
				// objectToOperate must be set and carry an Animator for this block.
				Animator an = action.keys[currentKey].objectToOperate.GetComponent<Animator>();
				
				if(action.keys[currentKey]._mecanimGroupType == mecanimKeyType.changeState)
				{
					// Crossfades to the state named textVariable with floatVariable as the
					// transition length.
					an.CrossFade(action.keys[currentKey].textVariable, action.keys[currentKey].floatVariable);
				}
			}
			
			
			
			
			if(action.keys[currentKey]._group == actionKeyGroup.audio)
			{
				if(action.keys[currentKey]._audioGroupType == audioKeyType.stopSFX)
				{
					soundPlayer.instance.stopSound(action.keys[currentKey].audioClipToOperate);
				}
				
				if(action.keys[currentKey]._audioGroupType == audioKeyType.playSFX)
				{
					// Plays with the sound player's default settings at the world origin.
					soundPlayer.instance.playSound(action.keys[currentKey].audioClipToOperate, soundPlayer.instance.defaultSettings, Vector3.zero);
				}
				
				if(action.keys[currentKey]._audioGroupType == audioKeyType.changeBGM)
				{
					soundPlayer.instance.changeMusic(action.keys[currentKey].audioClipToOperate);
				}
				
				if(action.keys[currentKey]._audioGroupType == audioKeyType.restoreLevelDefaultBGM)
				{
                    Debug.LogError("Resources load: Music");
                    // Loads the clip from Resources at Music/ plus the current level's
                    // backgroundMusicName, so a name of Theme loads Music/Theme.
                    soundPlayer.instance.changeMusic((AudioClip)Resources.Load("Music/" + SparkleData.instance.data.levels[SparkleGameManager.instance.currentLevelID].backgroundMusicName));
				}
			}
			
			

			if(action.keys[currentKey]._group == actionKeyGroup.dialogueSystem)
			{
				if(action.keys[currentKey]._dialogueGroupType == dialogueSystemKeyType.startDialogue)
				{
                    Utilities.startConversation(action.keys[currentKey].textVariable);
                    
				}
				
				if(action.keys[currentKey]._dialogueGroupType == dialogueSystemKeyType.setQuestState)
				{
                    PixelCrushers.DialogueSystem.QuestLog.SetQuestState(action.keys[currentKey].textVariable, action.keys[currentKey].questStateToSet);
				}
				
				if(action.keys[currentKey]._dialogueGroupType == dialogueSystemKeyType.showTextAlert)
				{
					// Shows textVariable as an alert for floatVariable seconds.
					PixelCrushers.DialogueSystem.DialogueManager.ShowAlert(action.keys[currentKey].textVariable, action.keys[currentKey].floatVariable);
				}

				if (action.keys[currentKey]._dialogueGroupType == dialogueSystemKeyType.setQuestCurrentValue)
				{
					SparkleQuestManager.instance.updateQuest(action.keys[currentKey].textVariable, action.keys[currentKey].intVariable);
				}
			}
			
			
			if(action.keys[currentKey]._group == actionKeyGroup.sparkleGame)
			{
                if (action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.quitGame)
				{
					SparkleGameManager.instance.quitGame(0);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.resetGame)
				{
					SparkleGameManager.instance.quitToSlotMenu(0);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.saveGame)
				{
					saveGameManager.saveCurrentGame();
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.setAllowLayerChange)
				{
					SparkleController.currentPlayer.canChangeLayer = action.keys[currentKey].boolVariable;
				}
				
				// False goes through unpauseGame, while true sets the game, player and world pause
				// flags directly.
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.setPauseGame)
				{
                    if (action.keys[currentKey].boolVariable == false)
                    {
                        SparkleGameManager.instance.unpauseGame();
                    }
                    else
                    {
                        SparkleGameManager.instance.isGamePaused = action.keys[currentKey].boolVariable;
                        SparkleGameManager.instance.isPlayerPaused = action.keys[currentKey].boolVariable;
                        SparkleGameManager.instance.isWorldPaused = action.keys[currentKey].boolVariable;
                    }
                }
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.setPausePlayerOnly)
				{
					SparkleGameManager.instance.isPlayerPaused = action.keys[currentKey].boolVariable;
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.setPauseWorldOnly)
				{
					SparkleGameManager.instance.isWorldPaused = action.keys[currentKey].boolVariable;
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.unlockLevel)
				{
					// The list accepts a level id already present, which still raises the count
					// used for the achievements below.
					SparkleGameManager.instance.currentGameBlock.unlockedLevels.Add(action.keys[currentKey].intVariable);
					
					// Refreshes every registered world level icon so the new unlock shows at once.
					for(int j = 0; j<SparkleGameManager.instance.uwlbi.Count; j++)
					{
						SparkleGameManager.instance.uwlbi[j].updateWorldLevelIcon();
					}
					
					
					// The achievement id is the unlocked count plus two, for counts 2 through 10.
					// A count of 5 unlocks GreenBadge. The count is taken after the add.
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 2) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Apprentice); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 3) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.SunnyBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 4) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.AlgaeBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 5) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.GreenBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 6) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.BlueBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 7) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.BarbedBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 8) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.DeepBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 9) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.RosetteBadge); }
					if(SparkleGameManager.instance.currentGameBlock.unlockedLevels.Count == 10) { SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.RedBadge); }
					
					// Saved after the achievement checks, so the save includes this unlock.
					saveGameManager.saveCurrentGame();
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.playerUp)
				{
					// Both player moves, up and down, also unlock MissedPath.
					SparkleController.currentPlayer.goUp();
					SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.MissedPath);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.playerDown)
				{
					SparkleController.currentPlayer.goDown();
					SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.MissedPath);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.playerDamage)
				{
					SparkleController.CurrentSparklePlayer.takeDamage(action.keys[currentKey].floatVariable);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.pushPlayer)
				{
					// AddForce uses the default ForceMode.Force, applied once in this frame.
					SparkleController.CurrentPlayerRigidbody.AddForce(action.keys[currentKey].vector3Variable);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.changeLevel)
				{
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.reinitializeRadar)
				{
                    Debug.Log("Legace action InitRadar Called! No need to reinitialize radar anymore!");
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.unlockAchivement)
				{
					SparkleCommunityManager.instance.unlockAchivement(action.keys[currentKey].intVariable);
				}
				
				// Both progress keys take the achievement id from intVariable and the progress
				// value from floatVariable.
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.setAchivementProgress)
				{
					SparkleCommunityManager.instance.setAchivementProgress(action.keys[currentKey].intVariable, action.keys[currentKey].floatVariable);
				}
				
				if(action.keys[currentKey]._sparkleGroupType == sparkleGameKeyType.updateAchivementProgress)
				{
					SparkleCommunityManager.instance.updateAchivementProgress(action.keys[currentKey].intVariable, action.keys[currentKey].floatVariable);
				}
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.callActionChain)
			{
				// BroadcastMessage reaches objectToOperate and all its children, so each
				// SparkleActionManager there validates and runs its own chains named textVariable.
				action.keys[currentKey].objectToOperate.BroadcastMessage("call", action.keys[currentKey].textVariable);
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.particles)
			{
				ParticleSystem ps = action.keys[currentKey].objectToOperate.GetComponent<ParticleSystem>();
				
				if(action.keys[currentKey]._particleGroupType == particlesKeyType.setEmission)
				{
					// objectToOperate must carry a ParticleSystem; its emission rate becomes
					// floatVariable.
					ps.emissionRate = action.keys[currentKey].floatVariable;
				}
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.switchOperations)
			{
				if(action.keys[currentKey]._switchGroupType == switchKeyType.minus)
				{
					// intVariable selects the switch and intVariable2 is the amount: with switch 2
					// at 4 and intVariable2 3, plus gives 7, minus gives 1 and set gives 3.
					SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[action.keys[currentKey].intVariable].intValue -= action.keys[currentKey].intVariable2;
				}
				
				if(action.keys[currentKey]._switchGroupType == switchKeyType.plus)
				{
					SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[action.keys[currentKey].intVariable].intValue += action.keys[currentKey].intVariable2;
				}
				
				if(action.keys[currentKey]._switchGroupType == switchKeyType.set)
				{
					SparkleGameManager.instance.currentGameBlock.currentBlockSwitches[action.keys[currentKey].intVariable].intValue = action.keys[currentKey].intVariable2;
				}
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.ScreenFader)
			{
				if(action.keys[currentKey]._screenFaderGroupType == screenFaderKeyType.BlinkScreen)
				{	
					// Started as a separate coroutine, so the chain moves on without waiting for
					// the blink to finish.
					StartCoroutine(screenFader.instance.blinkScreen(action.keys[currentKey].colorVariable, 0.2f, action.keys[currentKey].floatVariable));
				}
			}
			
			if(action.keys[currentKey]._group == actionKeyGroup.transform)
			{
				if(action.keys[currentKey]._transformKeyType == transformKeyType.SetPosition)
				{
					// Unlike a gameObject key, a missing object here is skipped without stopping
					// the chain.
					if(action.keys[currentKey].objectToOperate != null)
					{
						action.keys[currentKey].objectToOperate.transform.position = action.keys[currentKey].vector3Variable;
					}
				}
			}
			
			currentKey ++;
		
			// After the last key the chain ends in the same frame; otherwise it yields once, so
			// three keys without waits run over three frames.
			if(currentKey > action.keys.Count-1)
			{
                actions[ID].isPlaying = false;
                
				yield break;
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// Validates every action whose name equals chainName exactly, so several actions sharing a
	/// name all run; the trigger setting is not checked.
	/// </summary>
	public void call (string chainName)
	{
		for(int i = 0; i < actions.Count; i++)
		{
			if(actions[i].name == chainName)
			{
				validateAction(actions.IndexOf(actions[i]));
			}
		}
	}

    /// <summary>
    /// Only colliders tagged Player fire OnTriggerEnter chains; the exit handler below does the
    /// same for OnTriggerExit chains.
    /// </summary>
    void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{	
			for(int i = 0; i < actions.Count; i++)
			{
				if(actions[i].trigger == actionTrigger.OnTriggerEnter)
				{
					validateAction(actions.IndexOf(actions[i]));
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{	
			for(int i = 0; i < actions.Count; i++)
			{
				if(actions[i].trigger == actionTrigger.OnTriggerExit)
				{
					validateAction(actions.IndexOf(actions[i]));
				}
			}
		}
	}
	
	void OnEnable ()
	{
        // Sets layer 19 each time the object is enabled, then validates the OnEnable chains; Unity
        // calls OnEnable before Start, so these run ahead of OnStart chains on first activation.
        gameObject.layer = 19;

		for(int i = 0; i < actions.Count; i++)
		{
			if(actions[i].trigger == actionTrigger.OnEnable)
			{
				validateAction(actions.IndexOf(actions[i]));
			}
		}
	}
	
	void OnDisable ()
	{
        // While the game manager is loading, OnDisable chains are not validated at all.
        if (SparkleGameManager.instance.isLoading)
        {
            return;
        }
		for(int i = 0; i < actions.Count; i++)
		{
			if(actions[i].trigger == actionTrigger.OnDisable)
			{
				validateAction(actions.IndexOf(actions[i]));
			}
		}
	}
	
	void Start ()
	{
        for (int i = 0; i < actions.Count; i++)
        {
            if (actions[i].trigger == actionTrigger.OnStart)
            {
                validateAction(actions.IndexOf(actions[i]));
            }
        }

	}
	
	// ------------------------ Dialog System Events ---------------------
	
	public void OnConversationStart()
	{
		// Runs OnDialogueStart chains only when their dialogueConditionName equals the game
		// manager's currentDialog; OnConversationEnd does the same for OnDialogueEnd chains.
		for(int i = 0; i < actions.Count; i++)
		{
            if(actions[i].trigger == actionTrigger.OnDialogueStart && actions[i].dialogueConditionName == SparkleGameManager.instance.currentDialog)
			{
				validateAction(actions.IndexOf(actions[i]));
			}
		}
	}
	
	public void OnConversationEnd()
	{
		for(int i = 0; i < actions.Count; i++)
		{
            if(actions[i].trigger == actionTrigger.OnDialogueEnd && actions[i].dialogueConditionName == SparkleGameManager.instance.currentDialog)
			{
				validateAction(actions.IndexOf(actions[i]));
			}
		}
	}
	
}
