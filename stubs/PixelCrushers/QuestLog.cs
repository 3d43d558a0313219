// Stand-in for the Dialogue System's quest log and item fields: plain working code, not the vendor's.
using System;
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// Only four states here; the vendor's enum also has Abandoned, Grantable and ReturnToNPC.
    /// </summary>
    public enum QuestState
    {
        Unassigned,
        Active,
        Success,
        Failure
    }

    // One quest (an item): its name, its state and its number fields, held as double like Lua's.
    internal class QuestEntry
    {
        public string name;
        public QuestState state;
        public Dictionary<string, double> fields = new Dictionary<string, double>();
    }

    internal static class QuestStore
    {
        public static readonly List<QuestEntry> entries = new List<QuestEntry>();

        public static QuestEntry Find(string name)
        {
            foreach (QuestEntry e in entries)
                if (e.name == name)
                    return e;
            return null;
        }

        public static QuestEntry FindOrAdd(string name)
        {
            QuestEntry e = Find(name);
            if (e == null)
            {
                e = new QuestEntry { name = name, state = QuestState.Unassigned };
                entries.Add(e);
            }
            return e;
        }
    }

    public static class QuestLog
    {
        public static QuestState GetQuestState(string questName)
        {
            QuestEntry e = QuestStore.Find(questName);
            return e == null ? QuestState.Unassigned : e.state;
        }

        public static void SetQuestState(string questName, QuestState state)
        {
            QuestStore.FindOrAdd(questName).state = state;
        }

        public static string[] GetAllQuests()
        {
            string[] names = new string[QuestStore.entries.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = QuestStore.entries[i].name;
            return names;
        }
    }

    public static class DialogueLua
    {
        // A missing item or field reads as 0.
        public static Lua.Result GetItemField(string item, string field)
        {
            QuestEntry e = QuestStore.Find(item);
            double value;
            if (e == null || !e.fields.TryGetValue(field, out value))
                value = 0;
            return new Lua.Result(value);
        }

        /// <summary>
        /// A non-numeric string throws here, unlike the vendor's, which stores it.
        /// </summary>
        public static void SetItemField(string item, string field, object value)
        {
            QuestStore.FindOrAdd(item).fields[field] = Convert.ToDouble(value);
        }
    }

    public static class Lua
    {
        public struct Result
        {
            readonly double value;

            internal Result(double value)
            {
                this.value = value;
            }

            public int AsInt
            {
                get { return (int)value; }
            }
        }
    }
}
