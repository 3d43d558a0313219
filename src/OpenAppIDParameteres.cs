/// <summary>
/// OpenURLParameters variant that carries a numeric app ID given to its constructor.
/// </summary>
public class OpenAppIDParameteres : OpenURLParameters
{
    public uint appID;
    public OpenAppIDParameteres(uint appID)
    {
        this.appID = appID;
    }
}
