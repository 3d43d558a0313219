/*
 * One level's scene name, text, lighting, fog range, background texture and music names, layer
 * count and quests string.
 */
using UnityEngine;

namespace SparkleGame
{
    [System.Serializable]
    public class levelInfo
    {
        public string sceneName;
        public Info info = new Info();
        public Color lightColor;
        public float lightIntensity;
        public Color ambientColor;
        public Color fogColor;
        public float fogStart;
        public float fogEnd;
        public string backgroundTextureName;
        public int layers;
        public string backgroundMusicName;
        /// <summary>
        /// This starts as an empty string, not null.
        /// </summary>
        public string associatedQuests = string.Empty;
    }
}
