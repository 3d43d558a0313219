/*
 * Drives menu navigation from Rewired player 0 while controller input is enabled and a menu or
 * dialogue is open; a dialogue counts as open when an active "Continue Button" exists. Skill
 * clicks the NGUI selection, and Menu acts as back, dismissing panels and restoring a selection. A
 * shared counter blocks input briefly after each action. The B and N keys resize through
 * SizeController whatever the input mode.
 */
using Rewired;
using UnityEngine;
using System.Collections.Generic;

public class universalControllerInputs : MonoBehaviour {

	Player rewPlayer;

	public UISprite[] menuHover;
	
	public AudioClip backSFX;
	public GameObject selectOnHide;
	public UIPanel defaultPanel;
	public List<UIPanel> panelsToHide = new List<UIPanel>();
	/// <summary>
	/// Parallel to panelsToHide: entry i picks the scaled fade for panel i, so the list needs at
	/// least as many entries.
	/// </summary>
	public List<bool> useScale = new List<bool>();
	public menuDITracker tracker;
	
	private UIPanel dialoguePanel;
	private UIPanel passedLevel;
	
	public static bool messageActive = false;
	/// <summary>
	/// Starts at 1, so input is ignored for the first second spent in a menu or dialogue; each
	/// handled press sets it to 0.3.
	/// </summary>
	float counter = 1;

	private void Awake()
	{
		rewPlayer = ReInput.players.GetPlayer(0);
	}

	/// <summary>
	/// True while any panel to hide has an alpha strictly between 0 and 1, i.e. mid-fade; Menu
	/// presses are ignored then.
	/// </summary>
	public bool AreFading
	{
		get
		{
			for (int i = 0; i < panelsToHide.Count; i++)
			{
				if (panelsToHide[i].alpha != 1 && panelsToHide[i].alpha != 0)
					return true;
			}
			return false;
		}
	}

	void  Update (){

        // These test held keys, not presses, so the size changes by 5 on every frame a key is
        // down.
        if(Input.GetKey(KeyCode.B))
        {
            SizeController.SizeUp(5);
        }
        if(Input.GetKey(KeyCode.N))
        {
            SizeController.SizeDown(5);
        }

		if (SparkleSettingsManager.instance.currentSettings.useController)
		{
			if (SparkleGameManager.instance.isInMenus || IsDialogOpen()) 
			{
				// The counter only counts down here; once it reaches zero it stays there until an
				// action sets it again.
				if (counter > 0) {
					counter -= Time.deltaTime;
					return;
				}
				
				if (UICamera.selectedObject != null && rewPlayer.GetButtonDown("Skill")) 
				{
					// Emulates a click on the current NGUI selection; an object with no OnClick
					// receiver raises no error.
					UICamera.selectedObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					counter = 0.3f;
				}

				if (rewPlayer.GetButtonDown("Menu") && !AreFading) 
				{
					// While the level-change confirmation is open, Back only moves focus to its No
					// button and closes nothing.
					if (SparkleGameManager.PanelConfirmChangeLevel && SparkleGameManager.PanelConfirmChangeLevel.IsVisible()) 
					{
						var goNo = GameObject.Find("Button - ConfirmNo_n");
						UICamera.hoveredObject = goNo;
						UICamera.selectedObject = goNo;
					} 
					else 
					{
						if (SparkleSettingsManager.instance) 
						{
							SparkleSettingsManager.DiscardSettings();
						}
						
						if (SparkleGameManager.PanelPassedLevel && SparkleGameManager.PanelPassedLevel.IsVisible()) 
						{
							SparkleGameManager.PanelPassedLevel.SendMessage("okey", this.gameObject, SendMessageOptions.DontRequireReceiver);
						}

						if (SparkleGameManager.DialoguePanel && SparkleGameManager.DialoguePanel.IsVisible())
						{
							GameObject.Find("Basic NGUI Dialogue UI with Continue Button").SendMessage("OnContinue", this.gameObject, SendMessageOptions.DontRequireReceiver);
						}


						// Every panel fades out with duration argument 3; useScale[i] picks the
						// scaled variant.
						for (int i = 0; i < panelsToHide.Count; i++)
						{
							if (useScale[i])
							{
								StartCoroutine(SparkleGame.Utilities.fadeOutWindow(panelsToHide[i], 3, true));
							}
							else
							{
								StartCoroutine(SparkleGame.Utilities.fadeOutWindow(panelsToHide[i], 3));
							}
						}

						if (defaultPanel)
						{
							StartCoroutine(SparkleGame.Utilities.fadeInWindow(defaultPanel, 3));
						}
						
						UICamera.currentScheme = UICamera.ControlScheme.Controller;
						// Falls back to selectOnHide when there is no tracker or the tracker holds
						// no selection.
						if (!tracker)
						{
							UICamera.selectedObject = selectOnHide;
						}
						else if (tracker.menuSelection)
						{
							UICamera.selectedObject = tracker.menuSelection;
						}
						else
						{
							UICamera.selectedObject = selectOnHide;
						}
						counter = 0.3f;
					}
				}
			}
		}
	}

	private bool IsDialogOpen()
	{
		return ContinueButton && ContinueButton.activeInHierarchy;
	}

	private GameObject _continueButton;

	private GameObject ContinueButton
	{
		get
		{
			// Lookups are cached by name; Unity's null check makes the getter search again once
			// the cached object has been destroyed.
			if (!_continueButton)
			{
				_continueButton = GameObject.Find("Continue Button");
			}

			return _continueButton;
		}
	}
}
