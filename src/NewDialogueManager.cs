/*
 * Asset holding a list of named dialogues that DialogQuest searches.
 */
using UnityEngine;
using System.Collections.Generic;


[CreateAssetMenu(fileName ="dialogue", menuName = "Dialogue", order = 1)]
public class NewDialogueManager : ScriptableObject
{
    [SerializeField]
    public List<NewDialog> dialog;
}
