/*
 * Derives the player's state from saved data. The mutation step sets the player's color type to
 * whichever used-point count is strictly largest. The stats methods start from copied base stats,
 * add each gene's stats to them, then apply friction to the rigidbody drag and absorption range to
 * the transform scale. The instance methods convert a Vector3 to and from a comma-separated string
 * using invariant culture.
 */
using UnityEngine;
using System.Globalization;

namespace SparkleGame
{
    public class sMath
    {

        public static void calculatePlayerMutation()
        {
            int r = SparkleGameManager.instance.currentGameBlock.player.usedRedPoints;
            int b = SparkleGameManager.instance.currentGameBlock.player.usedBluePoints;
            int g = SparkleGameManager.instance.currentGameBlock.player.usedGreenPoints;

            // A color wins only when it is strictly greater than both others. Red 3, blue 3 and
            // green 1 has no strict maximum and falls through to Blue, as does the case where all
            // three are zero.
            if (r>b && r>g)
            {
                SparkleGameManager.instance.currentGameBlock.player._type = sparkleType.Red;
            }
            else if (b>r && b>g)
            {
                SparkleGameManager.instance.currentGameBlock.player._type = sparkleType.Blue;
            }
            else if (g>b && g>r)
            {
                SparkleGameManager.instance.currentGameBlock.player._type = sparkleType.Green;
            }
            else
            {
                SparkleGameManager.instance.currentGameBlock.player._type = sparkleType.Blue;
            }

            Debug.Log("Sparkle color: " + SparkleGameManager.instance.currentGameBlock.player._type.ToString());
        }

        public static void updatePlayerTail()
        {
            SparkleController.GetCurrentPlayerTail.adjustSegments(-1);
        }

        public static void calculateCurrentPlayerStats()
        {
            // The sums are written to a fresh copy, so the data's initial stats are not altered by
            // adding genes to them.
            Stats baseStats = copyStats(SparkleData.instance.data.initialStats);

            // Gene stats are additive. Initial absorptionRange 1 plus genes giving 0.5 and 0.25
            // sums to 1.75.
            for (int i = 0; i < SparkleGameManager.instance.currentGameBlock.player.genotype.Count; i++)
            {
                Gene g = SparkleGameManager.instance.currentGameBlock.player.genotype[i];
                baseStats.maxHp += g.stats.maxHp;
                baseStats.attack += g.stats.attack;
                baseStats.defence += g.stats.defence;
                baseStats.speed += g.stats.speed;
                baseStats.agility += g.stats.agility;
                baseStats.throtle += g.stats.throtle;
                baseStats.friction += g.stats.friction;
                baseStats.absorptionDelay += g.stats.absorptionDelay;
                baseStats.absorptionRange += g.stats.absorptionRange;
            }
            // Stats are stored as a new copy of the sums, then drag and scale are taken from the
            // same sums, so all three stay consistent.
            SparkleGameManager.instance.currentGameBlock.player.stats = copyStats(baseStats);
            SparkleController.CurrentPlayerRigidbody.drag = baseStats.friction;
            Vector3 scale = SparkleController.currentPlayer.transform.localScale;
            // All three axes take the absorption range, so a range of 1.75 gives a uniform scale
            // of 1.75.
            scale.x = baseStats.absorptionRange;
            scale.y = baseStats.absorptionRange;
            scale.z = baseStats.absorptionRange;
            SparkleController.currentPlayer.transform.localScale = scale;
        }

        public static void calculatePlayerStats(SparklePlayer p,int specieIndex)
        {
            // The species index must be valid for the species list; an out-of-range index throws
            // here.
            Stats baseStats = copyStats(SparkleData.instance.data.species[specieIndex].stats);

            for (int i = 0; i < p.player.genotype.Count; i++)
            {
                Gene g = p.player.genotype[i];
                baseStats.maxHp += g.stats.maxHp;
                baseStats.attack += g.stats.attack;
                baseStats.defence += g.stats.defence;
                baseStats.speed += g.stats.speed;
                baseStats.agility += g.stats.agility;
                baseStats.throtle += g.stats.throtle;
                baseStats.friction += g.stats.friction;
                baseStats.absorptionDelay += g.stats.absorptionDelay;
				baseStats.absorptionRange += g.stats.absorptionRange;
            }
            p.player.stats = copyStats(baseStats);
            p.GetRigidbody.drag = baseStats.friction;
            Vector3 scale = p.transform.localScale;
            // Only the x axis is set from the absorption range here, whereas the current-player
            // version sets all three.
            scale.x = baseStats.absorptionRange;
            p.transform.localScale = scale;
        }


        /// <summary>
        /// Copies the nine Stats fields one by one; any field added to Stats must also be added
        /// here, or copies will leave it at its default.
        /// </summary>
        public static Stats copyStats(Stats statToCopy)
        {
            return new Stats
            {
                speed = statToCopy.speed,
                attack = statToCopy.attack,
                defence = statToCopy.defence,
                agility = statToCopy.agility,
                absorptionRange = statToCopy.absorptionRange,
                absorptionDelay = statToCopy.absorptionDelay,
                friction = statToCopy.friction,
                throtle = statToCopy.throtle,
                maxHp = statToCopy.maxHp
            };
        }

        public string writeVector3(Vector3 v)
        {
            string res = string.Empty;
            // Invariant culture always writes '.' as the decimal mark, so commas appear only as
            // separators. For example, (1.5, 0, -2) becomes "1.5,0,-2".
            res += v.x.ToString(CultureInfo.InvariantCulture.NumberFormat);
            res += ",";
            res += v.y.ToString(CultureInfo.InvariantCulture.NumberFormat);
            res += ",";
            res += v.z.ToString(CultureInfo.InvariantCulture.NumberFormat);
            return res;
        }

        public Vector3 getVector3(string rString)
        {
            // Expects exactly the format writeVector3 produces. Fewer than three parts throws an
            // index exception, and a non-numeric part throws a format exception.
            string[] parts = rString.Split(',');
            float x = float.Parse(parts[0], CultureInfo.InvariantCulture.NumberFormat);
            float y = float.Parse(parts[1], CultureInfo.InvariantCulture.NumberFormat);
            float z = float.Parse(parts[2], CultureInfo.InvariantCulture.NumberFormat);
            return new Vector3(x, y, z);
        }
    }
}
