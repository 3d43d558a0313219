/*
 * Display text, icon resource name, progress and unlock flag of one achievement.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class achivement
    {
        public Info info = new Info();
        public string icoResource = string.Empty;
        public float progress;
        public bool unlocked;
    }
}
