/*
 * Destroys its own GameObject one frame after Start, since yield return 0 waits a frame.
 */
using UnityEngine;
using System.Collections;

public class destroyLater : MonoBehaviour
{
	IEnumerator Start ()
	{
		yield return 0;
		Destroy(this.gameObject);
	}
}
