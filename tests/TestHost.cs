using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;

// The host part for tests: a fresh engine, empty PlayerPrefs in a file of its own and an empty
// quest store before each test; the game's static caches that outlive a scene are emptied.
public static class TestHost
{
	public static void Reset()
	{
		Engine.Reset();
		UICamera.ResetStatic();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "sparkle-test-prefs-" + System.Environment.ProcessId + ".txt");
		PlayerPrefs.DeleteAll();
		PersistentDataManager.ApplySaveData("", DatabaseResetOptions.RevertToDefault);
		SparkleGameManager.collectables.Clear();
		PrefabHolder.prefabs.Clear();
		Screen.SetResolution(1920, 1080, true);
	}
}
