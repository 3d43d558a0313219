/*
 * A gene: a colour, red, green and blue amounts, and its own Stats.
 */
using UnityEngine;

namespace SparkleGame
{
    [System.Serializable]
    public class Gene
    {
        public Color color;
        public int redAmount;
        public int greenAmount;
        public int blueAmount;
        public Stats stats = new Stats();
    }
}
