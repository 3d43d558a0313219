/*
 * Base for a player skill whose use cycle is reported through onSkillUsageDelegate. While the game
 * is not paused, Update detects a double-click and, when use is allowed, calls executeSkill on the
 * input that _type selects. executeSkill reports Prepare and locks further use. While locked,
 * Update reports preparation progress from 0 to 1 until StartCooldown restarts the timer; it then
 * reports cooldown progress, and unlocks with Ended once cooldown seconds pass.
 */
using UnityEngine;
using System;
using Rewired;

public class SparkleSkill : MonoBehaviour
{
	public enum SkillState { Prepare = 0, PrepareUpdate = 1, Begin = 2, Updating = 3, Ended = 4 }

	public SparklePlayer owner;
	public skillType _type = skillType.DoubleClick;
	public float cooldown = 3; // Starts after the action is completed.

	protected bool allowUseSkill = true;

	Event e;
	public AudioClip startSFX;
	private Player rewplayer;
	private float timer;
	/// <summary>
	/// Receives the new state and a progress value from 0 to 1.
	/// </summary>
	public Action<SkillState, float> onSkillUsageDelegate;
	private SkillState state;

	protected bool coolingdown;
	private bool doubleClik;
	private float clickDelay = 0.5f;
	private int clicks;
	private float clickCounter;

	public float skillPrepareTime = 1.0f;

	private tutorialSkillUsedChecker tutorialChecker;

	protected virtual void OnGUI()
	{
		e = Event.current;		
	}

	void Awake(){
		rewplayer = ReInput.players.GetPlayer (0);
		state = SkillState.Ended;
		allowUseSkill = true;
	}

	void SetState(SkillState st, float val) {
		this.state = st;

		if (onSkillUsageDelegate != null) {
			this.onSkillUsageDelegate (this.state, val);
		}
	}

	void Update()
	{
		if (SparkleGameManager.instance.isPlayerPaused || SparkleGameManager.instance.isWorldPaused)
		{
			return;
		}
		CheckDoubleClick();

		if (allowUseSkill)
		{
		// If we are using this skill and the mouse is not collidind, inits the skill.
		if(_type == skillType.DoubleClick && !UICamera.hoveredObject){

		    // DoubleClick skills fire on the Skill action or a mouse double-click, but only while
		    // the pointer is over no UI object.
		    if (rewplayer.GetButtonDown("Skill") || doubleClik)
		    {
					executeSkill ();
			}
				}

		if( _type == skillType.HeadClick )
		{
			// HeadClick skills also need the head hovered, then accept any of three inputs.
			if (!UICamera.hoveredObject && headDCHelper.instance.isHeadHovered)
			{
			if ( InputManager.instance.GetInputValue("Skill2") == 1 || Input.GetButtonDown("Skill2") || doubleClik)
			{
				executeSkill();
			}
		}
				}
		}
		else
		{
			if (coolingdown) {
				// We are waiting for the cooldown.
				timer += Time.deltaTime;
				// With cooldown 3 and timer 1.5, Updating reports 0.5; once the timer passes 3,
				// Ended reports 1 and use is allowed again.
				if( timer > cooldown ){
					coolingdown = false;
					allowUseSkill = true;
					SetState(SkillState.Ended, 1f);
				}
				else {
					SetState(SkillState.Updating, Mathf.InverseLerp(0f, cooldown, timer));
				}
      } else {
				timer += Time.deltaTime;				
				if (timer < skillPrepareTime) {
					SetState(SkillState.PrepareUpdate, Mathf.InverseLerp(0f, skillPrepareTime, timer));
				} else {
					SetState(SkillState.PrepareUpdate, 1f);
				}
			}

		}

	}

	protected void StartCooldown() {
		this.timer = 0.0f;
		this.coolingdown = true;
		SetState (SkillState.Begin, 0);
	}

	public virtual void executeSkill()
	{
        if (!allowUseSkill)
		{ 
			return;
			}

		// Use is locked before the pause check, so a paused call still starts the cycle, skipping
		// only the sound and tutorial step.
		SetState (SkillState.Prepare, 0);
		allowUseSkill = false;
		this.timer = 0.0f;

		if (SparkleGameManager.instance.isPlayerPaused || SparkleGameManager.instance.isWorldPaused
		    || SparkleGameManager.instance.isGamePaused)
		{
			return;
		}
			
		
		if( startSFX )
		{	
			soundPlayer.instance.playSound( startSFX, soundPlayer.instance.defaultSettings, Vector3.zero );
		}

		if (DialogQuest.Instance.TutorialUsedSkill() && !tutorialChecker)
		{
			tutorialChecker = gameObject.AddComponent<tutorialSkillUsedChecker>();
		}
	}

	/// <summary>
	/// Each click within 0.5 seconds of the last one counts. A second such click sets doubleClik
	/// for this frame and resets the count, and 0.5 seconds without a click resets it too.
	/// </summary>
	void CheckDoubleClick()
	{
		if (clickCounter < clickDelay)
		{
			clickCounter += Time.deltaTime;
			if (Input.GetMouseButtonDown(0) && clicks < 2)
			{
				clickCounter = 0;
				clicks++;
			}
		}
		else if (clickCounter >= clickDelay)
		{
			clickCounter = 0;
			clicks = 0;
		}
		doubleClik = false;
		if (clicks >= 2)
		{
			clickCounter = 0;
			clicks = 0;
			doubleClik = true;
		}
	}
	
}
