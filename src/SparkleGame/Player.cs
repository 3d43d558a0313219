/*
 * Saved state of one creature: text, stats, genes, type, level and hp, plus experience, spent
 * points and lifetime absorption counts per colour.
 */
using System.Collections.Generic;

namespace SparkleGame
{
    [System.Serializable]
    public class Player
    {
        public Info info = new Info();
        public Stats stats = new Stats();
        public List<Gene> genotype = new List<Gene>();
        /// <summary>
        /// The default is NonPlayer; Red, Green and Blue match the per-colour experience and point
        /// fields.
        /// </summary>
        public sparkleType _type = sparkleType.NonPlayer;

        public int level;
        public int usedLevels;
        public int currentHp;
        public bool alive = true;

        public int redExperience;
        public int greenExperience;
        public int blueExperience;

        public int usedRedPoints;
        public int usedGreenPoints;
        public int usedBluePoints;

        public int lifeTimeAbsorption;
        public int lifeTimeRedAbsorption;
        public int lifeTimeGreenAbsorption;
        public int lifeTimeBlueAbsorption;
    }
}
