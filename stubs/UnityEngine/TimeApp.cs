// Stand-in for the Unity engine's Time, Application and Debug: plain working code, not Unity's.
namespace UnityEngine
{
	public static class Time
	{
		internal static float deltaTimeValue = 1f / 60f;
		internal static float timeValue;
		internal static float realtimeValue;
		internal static int frameCountValue;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime
		{
			get { return deltaTimeValue; }
		}

		public static float time
		{
			get { return timeValue; }
		}

		public static float realtimeSinceStartup
		{
			get { return realtimeValue; }
		}

		internal static void ResetClock()
		{
			deltaTimeValue = 1f / 60f;
			timeValue = 0f;
			realtimeValue = 0f;
			frameCountValue = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static string dataPath
		{
			// A folder named Data beside the program; a Unity Windows or Linux player uses the
			// folder named after its executable with _Data appended.
			get { return System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data"); }
		}

		public static bool isLoadingLevel
		{
			get { return Engine.loadingScene || Engine.sceneLoads.Count > 0; }
		}

		public static void Quit()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			Engine.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.WriteLog("[Log] " + message);
		}

		public static void LogWarning(object message)
		{
			Engine.WriteLog("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Engine.WriteLog("[Error] " + message);
		}
	}
}
