/*
 * One switch holding a single integer value, zero by default.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class sparkleSwitch
    {
        public int intValue;
    }
}
