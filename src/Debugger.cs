/// <summary>
/// Global switch for extra log output; off unless set.
/// </summary>
public static class Debugger
{
	public static bool Verbose = false;
}
