/// <summary>
/// Force field modes: static, implo, explo, direction or noise.
/// </summary>
public enum forceFieldType
{
    Static,
    Implo,
    Explo,
    Direction,
    Noise
}
