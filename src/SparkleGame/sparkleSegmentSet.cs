/*
 * Segment resource names for one sparkle type, with a required level; only _wingSegment starts
 * empty, the rest start null.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class sparkleSegmentSet
    {
        public int requiredLevel;
        public sparkleType _sparkeType;
        public string _head;
        public string _wingSegment = string.Empty;
        public string _tailA;
        public string _tailB;
        public string _tailC;
        public string _tail;
    }
}
