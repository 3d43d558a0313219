/// <summary>
/// One achievement as a platform reports it; percent runs from 0 to 1.
/// </summary>
public interface IPlatformAchievement
{
    AchievementID type { get; set; }
    string id { get; set; }
    string name { get; set; }
    string desc { get; set; }
    uint time { get; set; }
    bool achieved { get; set; }
    float percent { get; set; }
    string log { get; }
}
