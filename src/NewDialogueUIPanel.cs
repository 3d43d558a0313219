/*
 * Singleton dialogue panel. DialogQuest shows it, writes each line into text and hides it, and the
 * continue handler forwards to DialogQuest.OnContinue.
 */
#region Using

using UnityEngine;

#endregion


public class NewDialogueUIPanel : MonoBehaviour
{
	#region Fields
		
	public GameObject panel;

	public UILabel text;

	public UIButtonMessage button;

	#endregion

	#region Properties

	public static NewDialogueUIPanel Instance
	{
		get;
		private set;
	}

	public static bool PanelIsActive
	{
		get
		{
			return Instance.panel.activeInHierarchy;
		}
	}

	#endregion
	
	#region Methods

	private void Awake()
	{
		Instance = this;
		// The panel starts hidden. HidePanel has no null check on panel, unlike ShowPanel.
		this.HidePanel();
	}
		
	public void ShowPanel()
	{
		if (panel)
		{
			this.panel.SetActive(true);
		}
        // Makes the continue button the UI's selected object as soon as the panel opens.
        UICamera.selectedObject = button.gameObject;
		
	}
		
	public void HidePanel()
	{
		this.panel.SetActive(false);
	}

	public void OnContinue()
	{
		DialogQuest.Instance.OnContinue();
	}

	/// <summary>
	/// Sends the button's message after a 0.1 second wait.
	/// </summary>
	private System.Collections.IEnumerator Click()
	{
		yield return new WaitForSeconds(0.1f);
		this.button.Send();
		yield return null;
	}
	#endregion
}
