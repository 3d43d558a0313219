/*
 * Holds platform operations whose bodies are empty. Updating an achievement and resetting a stat
 * change nothing, both stat getters return 0, and the on-screen keyboard flag is true.
 */
using UnityEngine;

public class SteamPlatform : MonoBehaviour
{
    public SteamPlatform()
    {
    }

    public void UpdateAchievement(string id, bool state)
    {
    }

    #region IPlatform implementation

    public void ResetStat(StatType statID)
    {
    }

    public long GetLocalLongStatValue(StatType statID)
    {
        return 0;
    }

    public long GetGlobalLongStatValue(StatType statID)
    {
        return 0;
    }

    public bool ShouldDisplayOnScreenKeyboard
    {
        get
        {
            return true;
        }
    }
    #endregion
}
