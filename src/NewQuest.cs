/*
 * Serializable quest record: name, description and log text, a current and maximum counter, and
 * succesDialogue.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

[System.Serializable]

public class NewQuest {
	public string name;
	public string description;
	public string log;
	public int currentValue;
	public int maxValue;
	public string succesDialogue;
}
