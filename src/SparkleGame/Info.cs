/*
 * Name and description text for game data; each infoText value starts as one empty string.
 */
namespace SparkleGame
{
    [System.Serializable]
    public class infoText
    {
        public string[] value = new string[] { string.Empty };
    }

    [System.Serializable]
    public class Info
    {
        public infoText Name = new infoText();
        public infoText Description = new infoText();
    }
}
