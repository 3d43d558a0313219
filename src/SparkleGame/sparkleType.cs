/*
 * Creature kinds; NonPlayer is first, so it is the default value.
 */
namespace SparkleGame
{
    [System.Serializable]
    public enum sparkleType
    {
        NonPlayer,
        Red,
        Green,
        Blue
    }
}
