/*
 * Fills the game data with ten levels and provides the builder that each level scene uses.
 */
using SparkleGame;
using UnityEngine;

// The level scenes.
public static partial class Scenes
{
	static partial void DataLevels(gameData d)
	{
		string[] names = { "Shallows", "Reef", "Abyss", "Kelp Forest", "Caves", "Wreck", "Vents", "Ice Shelf", "Trench", "Last Light" };
		for (int i = 0; i < names.Length; i++)
		{
			levelInfo l = new levelInfo();
			// (i + 1).ToString("00") gives lvl_01 to lvl_10, the same names that Register gives
			// the level scenes.
			l.sceneName = "lvl_" + (i + 1).ToString("00");
			l.info.Name.value[0] = names[i];
			l.lightColor = Color.white;
			l.lightIntensity = 1;
			l.fogColor = Color.blue;
			// Fog distance grows by 100 per level; the third level (i = 2) gets 300.
			l.fogEnd = 100 * (i + 1);
			l.layers = 2;
			l.backgroundTextureName = "bg_level" + (i + 1);
			l.backgroundMusicName = "level" + (i + 1);
			// The texture and the music are registered under the names the level records, with the
			// music under the Music/ prefix.
			Resources.Add(l.backgroundTextureName, Resources.Load(l.backgroundTextureName, typeof(Texture2D)));
			Resources.Add("Music/" + l.backgroundMusicName, Clip(l.backgroundMusicName));
			d.levels.Add(l);
		}
	}

	static void Level()
	{
		GameObject scene = Make("SCENE");
		Make("LIGHT", scene).AddComponent<Light>();
		Make("BGPlane", scene).AddComponent<MeshRenderer>();
		// Entering a level starts play.
		Make("Play", scene).AddComponent<unpauseOnEnable>();
	}
}
