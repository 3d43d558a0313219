// Stand-in for the Dialogue System's PersistentDataManager: plain working code, not the vendor's.
using System.Collections.Generic;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem
{
    public enum DatabaseResetOptions
    {
        RevertToDefault
    }

    public static class PersistentDataManager
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        // The whole quest store (names, states, fields) as JSON.
        public static string GetSaveData()
        {
            return JsonSerializer.Serialize(QuestStore.entries, options);
        }

        // The store is emptied, then filled from the data (empty data leaves it empty).
        public static void ApplySaveData(string saveData, DatabaseResetOptions databaseResetOptions)
        {
            QuestStore.entries.Clear();
            if (!string.IsNullOrEmpty(saveData))
                QuestStore.entries.AddRange(JsonSerializer.Deserialize<List<QuestEntry>>(saveData, options));
        }
    }
}
