/// <summary>
/// Leaderboard identifiers; only Last exists, with value 0, which matches the leaderboard count of
/// zero.
/// </summary>
public enum LeaderboardID
{
    Last
}
