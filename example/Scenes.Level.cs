using SparkleGame;
using UnityEngine;

// The level scenes.
public static partial class Scenes
{
	static partial void DataLevels(gameData d)
	{
		string[] scenes = { "lvl_01", "lvl_02", "lvl_03" };
		for (int i = 0; i < scenes.Length; i++)
		{
			levelInfo l = new levelInfo();
			l.sceneName = scenes[i];
			l.info.Name.value[0] = "Level " + (i + 1);
			l.lightColor = Color.white;
			l.lightIntensity = 1;
			l.layers = 2;
			l.backgroundMusicName = "level" + (i + 1);
			d.levels.Add(l);
		}
	}

	static void Level()
	{
		GameObject scene = Make("SCENE");
		Make("LIGHT", scene).AddComponent<Light>();
		Make("BGPlane", scene).AddComponent<MeshRenderer>();
	}
}
