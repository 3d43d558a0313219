/*
 * Destroys the game manager's Game object on start and reloads the 01_gameInit scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SparkleResetGame : MonoBehaviour
{

    void Start()
    {
        Destroy( SparkleGameManager.Game );
		Debug.Log( "Reset" );
    	SceneManager.LoadScene( "01_gameInit" );
    }
}
