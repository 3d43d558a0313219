/*
 * One save slot: version, slot number and names, player state, persistent data, saved objects,
 * unlocked levels, quests, switches and achievements.
 */
using System.Collections.Generic;

namespace SparkleGame
{
    [System.Serializable]
    public class saveGameBlock
    {
        public float gameVersion;
        public int slot;
        public string slotName = string.Empty;
        public string sparkleName = string.Empty;
        public Player player = new Player();
        public string persistentData = string.Empty;
        public List<SparkleSavedObject> savedObjects = new List<SparkleSavedObject>();
        public List<int> unlockedLevels = new List<int>();
        public List<Quest> activeQuest = new List<Quest>();
        public List<sparkleSwitch> currentBlockSwitches = new List<sparkleSwitch>();
        public List<achivement> currentBlockAchivements = new List<achivement>();

        /// <summary>
        /// Keeps every field at its initializer: strings empty, lists empty and a new Player.
        /// </summary>
        public saveGameBlock()
        {

        }

        /// <summary>
        /// Stores the given references as they are, without copying; null arguments replace the
        /// defaults, and quests, switches and achievements keep their empty lists.
        /// </summary>
        public saveGameBlock(float gameVersion, int slot, string slotName, string sparkleName, Player player, string persistentData, List<SparkleSavedObject> savedObjects, List<int> unlockedLevels)
        {
            this.gameVersion = gameVersion;
            this.slot = slot;
            this.slotName = slotName;
            this.sparkleName = sparkleName;
            this.player = player;
            this.persistentData = persistentData;
            this.savedObjects = savedObjects;
            this.unlockedLevels = unlockedLevels;
        }
    }
}
