/// <summary>
/// Stat record whose id is either STAT_TEMPLATE formatted with the enum value plus plus, so value 2
/// with plus 10 gives 12, or a given string. Both values start at zero.
/// </summary>
public class PlatformStats : IPlatformStats
{
    public PlatformStats(StatType id, int plus)
    {
        this.statID = id;
        this.id = string.Format(PlatformConstants.STAT_TEMPLATE, (int)id + plus);
        this.intValue = 0;
        this.longValue = 0;
    }

    public PlatformStats(StatType id, string idName)
    {
        this.statID = id;
        this.id = idName;
        this.intValue = 0;
        this.longValue = 0;
    }

    public StatType statID{ get; set;}
    public string id{ get; set;}
    public int intValue{ get; set;}
    public long longValue{ get; set;}
}
