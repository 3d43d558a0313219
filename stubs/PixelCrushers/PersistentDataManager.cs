// Stand-in for the Dialogue System's PersistentDataManager: plain working code, not the vendor's.
using System.Collections.Generic;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem
{
    public enum DatabaseResetOptions
    {
        RevertToDefault,
        KeepAllLoaded
    }

    public static class PersistentDataManager
    {
        class SavedQuest
        {
            public string name;
            public QuestState state;
            public Dictionary<string, JsonElement> fields;
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        // The whole quest store (names, states, fields) as JSON.
        public static string GetSaveData()
        {
            List<object> list = new List<object>();
            foreach (QuestEntry e in QuestStore.entries)
                list.Add(new { name = e.name, state = e.state, fields = e.fields });
            return JsonSerializer.Serialize(list, options);
        }

        // RevertToDefault empties the store first; KeepAllLoaded keeps entries the data does not name.
        // Empty data with RevertToDefault clears the store.
        public static void ApplySaveData(string saveData, DatabaseResetOptions databaseResetOptions)
        {
            if (databaseResetOptions == DatabaseResetOptions.RevertToDefault)
                QuestStore.entries.Clear();
            if (string.IsNullOrEmpty(saveData))
                return;
            foreach (SavedQuest s in JsonSerializer.Deserialize<List<SavedQuest>>(saveData, options))
            {
                QuestEntry e = QuestStore.FindOrAdd(s.name);
                e.state = s.state;
                e.fields.Clear();
                foreach (KeyValuePair<string, JsonElement> f in s.fields)
                    e.fields[f.Key] = ToValue(f.Value);
            }
        }

        static object ToValue(JsonElement j)
        {
            switch (j.ValueKind)
            {
                case JsonValueKind.Number: return j.GetDouble();
                case JsonValueKind.String: return j.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
