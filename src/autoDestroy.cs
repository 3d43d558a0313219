/*
 * Deactivates the object, rather than destroying it, lifeTime seconds after each time it is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class autoDestroy : MonoBehaviour
{

	public float lifeTime=3.0f;

	void OnEnable () {
		StartCoroutine("Play");
	}
	
	IEnumerator Play ()
	{
		yield return new WaitForSeconds(lifeTime);
		gameObject.SetActive(false);
	}
}
