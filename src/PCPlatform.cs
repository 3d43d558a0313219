using System;
using UnityEngine;

/// <summary>
/// PC with no online service: achievements are kept locally, authentication always succeeds, and
/// there are no overlays or leaderboards.
/// </summary>
public class PCPlatform : MonoBehaviour, IPlatform
{
    private PlatformStatus status = PlatformStatus.NotInitialized;
    private bool authenticated = false;
    private PlatformAchievement[] achievements = null;

    #region IPlatform implementation

    public GamePlatform CurrentPlatform
    {
        get { return GamePlatform.PC; }
    }

    /// <summary>
    /// True when every flag of the given platform is set, so PC also counts as Standalone.
    /// </summary>
    public bool IsPlatform(GamePlatform platform)
    {
        return (CurrentPlatform & platform) == platform;
    }

    public PlatformStatus Status
    {
        get { return status; }
    }

    public void Initialize()
    {
        achievements = new PlatformAchievement[PlatformConstants.ACHIEVEMENT_COUNT];
        for (int i = 0; i < achievements.Length; i++)
        {
            achievements[i] = new PlatformAchievement((AchievementID)i);
        }
        status = PlatformStatus.Initalized;
    }

    public void Authenticate(Action<bool> authComplete = null)
    {
        authenticated = true;
        if (authComplete != null)
        {
            authComplete(true);
        }
    }

    public bool AuthenticationInProgress
    {
        get { return false; }
    }

    public bool Authenticated
    {
        get { return authenticated; }
    }

    /// <summary>
    /// Before Initialize there are no achievements, so the achievement calls do nothing.
    /// </summary>
    public void UnlockAchievement(AchievementID achievement, float complete = 1f)
    {
        if (status != PlatformStatus.Initalized)
        {
            return;
        }

        setProgress(achievements[(int)achievement], complete);
    }

    public void ResetAchievement(AchievementID achievement)
    {
    }

    public void ProgressAchievement(AchievementID achievement, uint currProgress, uint maxProgress)
    {
        if (status != PlatformStatus.Initalized)
        {
            return;
        }

        setProgress(achievements[(int)achievement], (float)currProgress / maxProgress);
    }

    public void ShowAchievements()
    {
    }

    public void ShowLeaderboards()
    {
    }

    public void ReportScore(LeaderboardID leaderboard, int score, int[] data, bool forceUpdate = false)
    {
    }

    public IPlatformAchievement[] GetAchievements()
    {
        return achievements;
    }

    #endregion

    /// <summary>
    /// Reaching 1 marks the achievement achieved and stamps the time.
    /// </summary>
    private void setProgress(PlatformAchievement a, float complete)
    {
        a.percent = complete;
        if (a.percent >= 1.0f)
        {
            a.achieved = true;
            a.time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
