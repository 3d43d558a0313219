/// <summary>
/// Counts and name templates for platform identifiers: 32 achievements, no leaderboards and no
/// stats. Each template has one format placeholder.
/// </summary>
public static class PlatformConstants
{
    public const int ACHIEVEMENT_COUNT = 32;
    public const string ACHIEVEMENT_TEMPLATE = "NEW_ACHIEVEMENT_1_{0}";

    public const int LEADERBOARD_COUNT = 0;
    public const string LEADERBOARD_TEMPLATE = "LEADERBOARD_{0}";

    public const int STAT_COUNT = 0;
    public const string STAT_TEMPLATE = "STAT_{0}";
}
