/*
 * Declares fields only; the class has no methods, so it has no behavior.
 */
using UnityEngine;

public class flyToPlayer : MonoBehaviour
{
	SparkleCollectable sc;
	bool isFollowing;
	public bool requiresActiveCollectable = true;
	float rnd = 1;
	Transform target;
	float lerp;
}
