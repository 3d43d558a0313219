using UnityEngine;

namespace PixelCrushers.DialogueSystem.Examples
{
	/// <summary>
	/// Use Prefab delegate for selection events.
	/// </summary>
	public delegate void SelectedUsableObjectDelegate(Usable usable);

	/// <summary>
	/// Use Prefab delegate for deselection events.
	/// </summary>
	public delegate void DeselectedUsableObjectDelegate(Usable usable);

}
