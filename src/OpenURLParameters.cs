/// <summary>
/// Parameter base type with no members. OpenAppIDParameteres extends it with an app ID.
/// </summary>
public class OpenURLParameters
{
}
