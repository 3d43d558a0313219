/*
 * Keeps save games as JSON strings in PlayerPrefs under keys of the form "Slot_N". Only slots 0 to
 * 19 are scanned for existing saves, and the free-slot search turns those key names back into
 * numbers. Saving first stores the dialogue system's save data inside the block, and loading
 * deserializes a block by slot number. Deleting removes the key for the current block's slot.
 */
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace SparkleGame
{
    public class saveGameManager
    {
        public string separator = "|";
        public saveGameManager()
        {

        }

        public static List<string> availableSaveStates()
        {
            List<string> availableFiles = new List<string>();

            for (int i = 0; i < 20; i++)
            {
                // PlayerPrefs returns an empty string for a missing key, so only slots holding
                // data are listed.
                if (PlayerPrefs.GetString("Slot_" + i.ToString()) != string.Empty)
                    availableFiles.Add("Slot_" + i.ToString());
            }

            return availableFiles;

        }

        public static void saveBlock(saveGameBlock blockToSave)
        {
            blockToSave.persistentData = PersistentDataManager.GetSaveData();
            PlayerPrefs.SetString("Slot_" + blockToSave.slot, JsonUtility.ToJson(blockToSave));
        }

        public static void saveCurrentGame()
        {
            // A block without a slot name is not saved. When it does have one, the key is built
            // from the numeric slot, not from the name.
            if(SparkleGameManager.instance.currentGameBlock.slotName == string.Empty)
            {
                return;
            }
            SparkleGameManager.instance.currentGameBlock.persistentData = PersistentDataManager.GetSaveData();
            PlayerPrefs.SetString("Slot_"+SparkleGameManager.instance.currentGameBlock.slot, JsonUtility.ToJson(SparkleGameManager.instance.currentGameBlock));
        }

        public static int getSlotFromFile(string fname, int defaultSlot=0)
        {
            // "Slot_7" becomes "7" and parses to 7. A name that does not parse is logged and
            // replaced by defaultSlot.
            string slotNumberText = fname.Replace("Slot_", string.Empty);
            int slot = 0;
            if(!int.TryParse(slotNumberText, out slot))
            {
                Debug.Log("ERROR " + fname + " :: " + slot);
                slot = defaultSlot;
            }
            return slot;
        }


        public static int getFreeSlot()
        {
            return getFreeSlotNow(availableSaveStates());
        }

        public static int getFreeSlotNow(List<string> saveNames)
        {

            bool[] usedSlots = new bool[100];
            for (int i = 0; i < saveNames.Count; i++)
            {
				string saveName = saveNames[i];
				// Unparsable names fall back to 0, so they mark slot 0 as taken.
				int slot = getSlotFromFile(saveName, 0);

                if (slot < 20 && slot >= 0)
                {
                    usedSlots[slot] = true;
                }
            }

            // Returns the lowest index not marked as used. With slots 0, 1 and 3 used the result
            // is 2; with all twenty scanned slots used it is 20.
            for (int i = 0; i < usedSlots.Length; i++)
            {
                if (!usedSlots[i])
                    return i;
            }
            return 20;

        }


        public static saveGameBlock loadBlock(int slot)
        {
			return JsonUtility.FromJson<saveGameBlock>(PlayerPrefs.GetString("Slot_" + slot.ToString()));
        }
        
        public static void deleteCurrentSlot()
        {
            List<string> savedSlots = availableSaveStates();
            string slotNR = SparkleGameManager.instance.currentGameBlock.slot.ToString();
            slotNR = "Slot_" + slotNR;

            // The key is deleted only if the scan of slots 0 to 19 found it.
            foreach (string file in savedSlots)
            {
                if (file == slotNR)
                {
                    PlayerPrefs.DeleteKey(file);
                    break;
                }
            }

        }

    }
}
