/// <summary>
/// Controller modes: still, path, demo, player, remote, two AI modes, and changeLayer.
/// </summary>
public enum sparkleControllerType
{
    Still,
    Path,
    Demo,
    Player,
    Remote,
    AI_Passive,
    AI_Aggressive,
    changeLayer
}
