/// <summary>
/// Achievement record for the platform layer. One constructor builds id by formatting
/// ACHIEVEMENT_TEMPLATE with the enum's integer value, and the other uses the given id as it is.
/// Name and description start empty, time and percent start at zero, and achieved starts false. log
/// puts "[YES]" before the id and name when achieved.
/// </summary>
public class PlatformAchievement : IPlatformAchievement
{
    public PlatformAchievement(AchievementID type)
    {
        this.type = type;
        id = string.Format(PlatformConstants.ACHIEVEMENT_TEMPLATE, (int)type);
        name = string.Empty;
        desc = string.Empty;
        time = 0;
        percent = 0.0f;
        achieved = false;
    }

    public PlatformAchievement(AchievementID type, string idName)
    {
        this.type = type;
        id = idName;
        name = string.Empty;
        desc = string.Empty;
        time = 0;
        percent = 0.0f;
        achieved = false;
    }

    public AchievementID type{ get; set;}
    public string id{ get; set;}
    public string name{ get; set;}
    public string desc{ get; set;}
    public uint time{ get; set;}
    public bool achieved{ get; set;}
    public float percent{ get; set;}

    public string log
    {
        get
        {
            return string.Format("{0} {1}, {2}]", (this.achieved ? "[YES]" : string.Empty), this.id, this.name);
        }
    }
}
