/*
 * Reports whether a UI panel is shown, meaning active in the hierarchy and at full alpha.
 */
#region Using

using UnityEngine;

#endregion


public class RootPanel : MonoBehaviour
{
	#region Fields
	
	public UIPanel root;

	#endregion

	#region Methods

	private void Awake()
	{
		// With no root assigned, the object destroys itself. IsActive still treats a missing root
		// as active.
		if (!this.root)
		{
			Destroy(this.gameObject);
		}
	}

	public bool IsActive()
	{
		if (!this.root)
		{
			return true;
		}

		return this.gameObject.activeInHierarchy && this.root.alpha == 1f;
	}

	#endregion
}
