/*
 * A species, holding only a Stats block created on construction.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class specie
    {
        public Stats stats = new Stats();
    }
}
