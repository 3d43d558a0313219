/*
 * A trigger zone that acts when a collider tagged Player enters. If the current player's level
 * reaches playerLevelRequirement and the optional condition quest is in the required state,
 * execute starts the conversation, activates the quest or marks it failed, each named by
 * databaseStringKey. Too low a level, or one specific state mismatch, only produces an alert.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

[System.Serializable]
public class SparkleQuestTerminal : MonoBehaviour
{
public int playerLevelRequirement = 0;

public questTerminalType _type = questTerminalType.StartDialogue;
public questTerminalInteractionType _interactionType = questTerminalInteractionType.OnTriggerEnter;
public string databaseStringKey = string.Empty;

public PixelCrushers.DialogueSystem.QuestState _questMustBe = PixelCrushers.DialogueSystem.QuestState.Unassigned;
public string conditionQuestName = string.Empty;


/// <summary>
/// test gates the _type action, and a non-empty msg is alerted on its own, so a call can trigger
/// either one or both.
/// </summary>
private void execute( bool test, string msg )
	{

		if( test )
		{
			if( _type == questTerminalType.StartDialogue )
			{
				StartCoroutine( screenFader.instance.blinkScreen( Color.white, 0.1f, 1f ) );
				SparkleGame.Utilities.startConversation( databaseStringKey );
			}
			else
			if ( _type == questTerminalType.GiveQuest )
			{
				DialogueManager.ShowAlert( "Mission: " + databaseStringKey, 5 );
				QuestLog.SetQuestState( databaseStringKey, QuestState.Active );
			}
			else
			if ( _type == questTerminalType.AbandonQuest )
			{
				DialogueManager.ShowAlert( "Failure: " + databaseStringKey, 5 );
				QuestLog.SetQuestState( databaseStringKey, QuestState.Failure );
			}
		}

		if( msg != string.Empty )
		{
			DialogueManager.ShowAlert( msg, 5 );
		}

    }

	void OnTriggerEnter( Collider other )
	{
		
		if( other.tag == "Player" && SparkleGameManager.instance.currentGameBlock.player.level >= playerLevelRequirement )
		{	

			
			if( _interactionType == questTerminalInteractionType.OnTriggerEnter )
			{
                // An empty conditionQuestName skips the quest check and runs the action.
                if (conditionQuestName != string.Empty)
				{
				   var questState = QuestLog.GetQuestState( conditionQuestName );

					if (_questMustBe == questState)
						{
							execute( true , string.Empty );
						}
						else
						{
								// Only this mismatch gives feedback: the terminal expects
								// Unassigned while the quest is Active. Every other mismatch does
								// nothing.
								if (_questMustBe == QuestState.Unassigned && questState == QuestState.Active)
								{
									execute( false , "Quest Already Active" );
								}
						}
					}
					else 
					{
						execute( true , string.Empty );
					}

			}
		
		}
		else
		if( other.tag == "Player" && SparkleGameManager.instance.currentGameBlock.player.level < playerLevelRequirement )
		{	
			execute( false , "You need to be at level "+playerLevelRequirement+" to take this quest.");
		}
         
	}

	void OnTriggerExit( Collider other )
	{
		if( other.tag == "Player" && this._interactionType == questTerminalInteractionType.OnTriggerExit )
		{

		}
	}
}
