// Stand-in for the Unity engine's scene management (SceneManager, Scene, LoadSceneMode, AsyncOperation): plain working code, not Unity's.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal Engine.SceneEntry scene;
		internal SceneManagement.LoadSceneMode mode;
		internal bool done;

		public bool allowSceneActivation = true;
		public float progress;

		public bool isDone
		{
			get { return done; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		string sceneName;
		int index;

		internal Scene(string name, int buildIndex)
		{
			sceneName = name;
			index = buildIndex;
		}

		public string name
		{
			get { return sceneName; }
		}

		public int buildIndex
		{
			get { return index; }
		}
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.QueueLoad(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return Engine.QueueLoad(sceneName, mode);
		}

		public static Scene GetActiveScene()
		{
			return Engine.activeScene;
		}
	}
}
