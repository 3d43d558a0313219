/*
 * Spawns at a random orientation and pulses its scale between 0.9 and 1.1, with a random phase per
 * egg. call("transformToCollectable") removes the mesh and enables its SparkleCollectable; any
 * other string is ignored.
 */
using UnityEngine;

public class sparkleQuestEgg : MonoBehaviour {

	SparkleCollectable _collectable;
	float random;
	MeshFilter mf;
	MeshRenderer mr;
	
	void Start () {
		transform.rotation = Random.rotation;
		_collectable = transform.GetComponent<SparkleCollectable>();
		mf = transform.GetComponent<MeshFilter>();
		mr = transform.GetComponent<MeshRenderer>();
		random = Random.Range(0f,10f);
	}
	
	// Update is called once per frame
	void Update () {
		// Uses real time, so the pulse keeps going while the time scale is 0.
		transform.localScale = new Vector3(Mathf.Sin(Time.realtimeSinceStartup*6+random)*0.1f+1, 
		                                   Mathf.Sin(Time.realtimeSinceStartup*6+random)*0.1f+1,
		                                   Mathf.Sin(Time.realtimeSinceStartup*6+random)*0.1f+1);
	}
	public void call (string s) {
		if (s == "transformToCollectable") {
			Destroy(mf);
			Destroy(mr);
			_collectable.enabled = true;
		}
	}
}
