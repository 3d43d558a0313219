/// <summary>
/// Signature for game shutdown handlers, which take no arguments and return nothing.
/// </summary>
public delegate void GameShutdownEventHandler();
