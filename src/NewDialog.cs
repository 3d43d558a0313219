/*
 * Serializable data grouping a name, an array of text lines, a NewQuest and qustToEnd.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

[System.Serializable]

public class NewDialog {
	public string name;
	public string[] dialogueText;
	[SerializeField]
	public NewQuest questToActivate;
	public string qustToEnd;
}
