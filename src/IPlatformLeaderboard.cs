/// <summary>
/// One leaderboard as a platform reports it.
/// </summary>
public interface IPlatformLeaderboard
{
    LeaderboardID leaderboardID { get; set; }
    string id { get; set; }
    string name { get; set; }
    string desc { get; set; }
}
