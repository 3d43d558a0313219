/*
 * Serializable quest terminal actions: start a dialogue, give a quest, or abandon a quest.
 */
#region

using System;

#endregion

[Serializable]
public enum questTerminalType
{
    StartDialogue,
    GiveQuest,
    AbandonQuest
}
