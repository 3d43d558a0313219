/*
 * Hides the accept and cancel objects each time this component is enabled, so both start hidden
 * every time.
 */
#region Using

using UnityEngine;

#endregion


public class OptionsButtons : MonoBehaviour
{
	#region Fields

	public GameObject accept;

	public GameObject cancel;

	#endregion

	#region Methods

	private void OnEnable()
	{
		this.accept.SetActive(false);
		this.cancel.SetActive(false);
	}

	#endregion
}
