/*
 * Creates, on first use of Current, one GameObject named Platform that is kept across scene loads
 * and carries a PCPlatform component. Initialize calls Current.Initialize at most once.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
	#region IPlatform implementation
	/// <summary>
	/// Public and settable, so assigning another IPlatform before Current is first read means no
	/// PCPlatform is created.
	/// </summary>
	public static IPlatform _platform = null;

	public static IPlatform Current
	{
		get{
			if (_platform == null)
			{
				_platform = createPlatform();
			}
			return _platform;
		}
	}

	private static IPlatform createPlatform()
	{
		GameObject go = new GameObject();
		go.name = "Platform";
		DontDestroyOnLoad(go);
		return go.AddComponent<PCPlatform>();
	}

    private static bool _platformInitialized = false;
    public static void Initialize()
    {
        if (!_platformInitialized)
        {
            _platformInitialized = true;
            Current.Initialize();
        }
    }

    #endregion
}
