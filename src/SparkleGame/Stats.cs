/*
 * Numbers for a creature; when steering, agility sets the turn rate, speed caps velocity and
 * throtle scales force.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class Stats
    {
        public int maxHp;
        public float attack;
        public float defence;
        public float speed;
        public float agility;
        public float throtle;
        public float friction;
        public float absorptionDelay;
        public float absorptionRange;
    }
}
