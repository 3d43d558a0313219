using System.Collections.Generic;

/// <summary>
/// A named set of inputs that InputManager.LoadDefaultPreset can switch to.
/// </summary>
[System.Serializable]
public class inputPreset
{
	public string presetName;
	public List<inputDefinition> _savedInputs = new List<inputDefinition> ();
}
