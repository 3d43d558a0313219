/*
 * Initializes the platform, waits delay seconds, then loads the 01_gameInit scene.
 */
using UnityEngine;

public class intro : MonoBehaviour
{
	public float delay = 7.5f;

	System.Collections.IEnumerator Start ()
	{
		Platform.Initialize();
		yield return new WaitForSeconds(delay);
		UnityEngine.SceneManagement.SceneManager.LoadScene("01_gameInit");
	}
}
