// Stand-in for the Dialogue System's DialogueManager, Usable and NGUI dialogue UI: plain working code, not the vendor's.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        // Set by the host (or game) while a conversation runs.
        public static bool IsConversationActive { get; set; }

        // Host-readable: the last alert shown, and every alert in order.
        public static string lastAlert;
        public static readonly List<string> alerts = new List<string>();

        public static void ShowAlert(string message, float duration)
        {
            lastAlert = message;
            alerts.Add(message);
        }
    }

    public class Usable : MonoBehaviour
    {
    }
}

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIDialogueUI : MonoBehaviour
    {
        public NGUIDialogueControls dialogue = new NGUIDialogueControls();
    }

    public class NGUIDialogueControls
    {
        public NGUISubtitleControls npcSubtitle = new NGUISubtitleControls();

        // Host-readable: true once the dialogue panel was shown.
        public bool isVisible;

        public void ShowPanel()
        {
            isVisible = true;
        }
    }

    public class NGUISubtitleControls
    {
        // Host-readable: the last value given to SetActive.
        public bool isActive;

        public void SetActive(bool value)
        {
            isActive = value;
        }
    }
}
