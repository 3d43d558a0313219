/*
 * Data for one collectable element: the experience it gives per colour, drawing and eating flags,
 * prefab name, collider radius and tag.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class Element
    {
        public int redExperience;
        public int greenExperience;
        public int blueExperience;
        public bool eatenWithoutLimits;
        public bool canBeDrawn;
        public string pawnResourceName;
        public float colliderRadius;
        public string tagName;
    }
}
