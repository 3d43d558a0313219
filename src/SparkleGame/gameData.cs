/*
 * Design data for the whole game: levels, switches, achievements, species, collectable elements
 * and segment sets, plus stat tables, curves, effect prefabs and sound clips. Every list and Stats
 * block is created with the object, so they start empty or zeroed, while curves, prefabs and clips
 * stay null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SparkleGame
{
    [System.Serializable]
    public class gameData
    {
        public List<levelInfo> levels = new List<levelInfo>();
        public List<sparkleSwitch> switches = new List<sparkleSwitch>();
        public List<achivement> achivements = new List<achivement>();
        public List<specie> species = new List<specie>();
        public List<Element> collectableElements = new List<Element>();
        public List<sparkleSegmentSet> segmentSets = new List<sparkleSegmentSet>();

        /// <summary>
        /// Five separate Stats blocks: starting values, an upper bound and one level-up bonus for
        /// each colour.
        /// </summary>
        public Stats initialStats = new Stats();
        public Stats realMaxStats = new Stats();
        public Stats redLevelUpBonus = new Stats();
        public Stats greenLevelUpBonus = new Stats();
        public Stats blueLevelUpBonus = new Stats();

        public AnimationCurve experienceCurve;
        public AnimationCurve redSparkleShape;
        public AnimationCurve greenSparkleShape;
        public AnimationCurve blueSparkleShape;

        /// <summary>
        /// These are Unity object references; when gameData is a field of a MonoBehaviour such as
        /// SparkleData, Unity serializes them as links to assets.
        /// </summary>
        public GameObject FX_levelUp;
        public GameObject FX_killingAI;

        public AudioClip menuBGM;
        public AudioClip errorSFX;
        public AudioClip clickSFX;
        public AudioClip createSlotSFX;
        public AudioClip loadLevelSFX;
        public AudioClip menuOpenSFX;
        public AudioClip menuCloseSFX;
        public AudioClip startDialogSFX;
        public AudioClip collectRedSFX;
        public AudioClip collectGreenSFX;
        public AudioClip collectBlueSFX;
        public AudioClip levelUpSFX;
        public AudioClip damageSFX;
        public AudioClip attackSFX;
        public AudioClip createGeneSFX;
    }
}
