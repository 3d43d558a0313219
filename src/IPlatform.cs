using System;

/// <summary>
/// Achievement and leaderboard calls take the shared AchievementID and LeaderboardID enums, not
/// platform strings.
/// </summary>
public interface IPlatform
{
    /// <summary>
    /// Get the current proper platform
    /// </summary>
    GamePlatform CurrentPlatform { get; }
		
	bool IsPlatform(GamePlatform platform);

    /// <summary>
    /// Get the current platform connection status
    /// </summary>
    PlatformStatus Status { get; }

    /// <summary>
    /// Initialize the platform
    /// </summary>
    void Initialize();

    /// <summary>
    /// Platform is trying to authenticate
    /// </summary>
    /// <param name="authComplete">What to do once it's done. bool param is false if cancelled or error</param>
    void Authenticate(Action<bool> authComplete = null);

    /// <summary>
    /// Whether or not the platform is still trying to authenticate the user
    /// </summary>
    bool AuthenticationInProgress { get; }

    /// <summary>
    /// Whether or not the platform is authenticated
    /// </summary>
    bool Authenticated { get; }

    /// <summary>
    /// Unlock an achievement for the player
    /// </summary>
    /// <param name="achievement"></param>
    /// <param name="complete">When sending *progress* achievements, set number [0-1] to set current progress</param>
    void UnlockAchievement(AchievementID achievement, float complete = 1f);

    /// <summary>
    /// If your achievement platform let's you, you can reset the achievements
    /// </summary>
    void ResetAchievement(AchievementID achievement);
		
	/// <summary>
	/// Progress is given as current and maximum counts, unlike the 0 to 1 fraction
	/// UnlockAchievement takes.
	/// </summary>
	void ProgressAchievement(AchievementID achievement, uint currProgress, uint maxProgress);

    // show platforms default overlay of their own achievements
    void ShowAchievements();

    // show platforms default overlay of their own leaderboards
    void ShowLeaderboards();

    /// <summary>
    /// The score is sent together with an extra int array. forceUpdate defaults to false.
    /// </summary>
    void ReportScore(LeaderboardID leaderboard, int score, int[] data, bool forceUpdate = false);

    IPlatformAchievement[] GetAchievements();
}


/// <summary>
/// A stat is keyed by statID and a string id, with both 32-bit and 64-bit integer slots.
/// </summary>
public interface IPlatformStats
{
    StatType statID { get; set; }

    String id { get; set; }
    Int32 intValue { get; set; }

    Int64 longValue { get; set; }
}
