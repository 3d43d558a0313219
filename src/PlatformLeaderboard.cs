/// <summary>
/// Leaderboard record. One constructor formats LEADERBOARD_TEMPLATE with the enum value plus one,
/// so enum value 0 gives 1. The other uses the given id. Name and description start empty.
/// </summary>
public class PlatformLeaderboard : IPlatformLeaderboard
{
    public PlatformLeaderboard(LeaderboardID id)
    {
        this.leaderboardID = id;
        this.id = string.Format(PlatformConstants.LEADERBOARD_TEMPLATE, (int)(id + 1));
        this.name = string.Empty;
        this.desc = string.Empty;
    }

    public PlatformLeaderboard(LeaderboardID id, string idName)
    {
        this.leaderboardID = id;
        this.id = idName;
        this.name = string.Empty;
        this.desc = string.Empty;
    }

    public LeaderboardID leaderboardID{ get; set;}
    public string id{ get; set;}
    public string name{ get; set;}
    public string desc{ get; set;}
}
