using UnityEngine;

/// <summary>
/// Pushes the rigidbody of anything inside its trigger, by _type and _strength; a _strength of 0
/// pushes nothing.
/// </summary>
public class SparkleForceField : MonoBehaviour
{
	public forceFieldType _type = forceFieldType.Static;
	public float _strength = 0;

	void OnTriggerStay(Collider other)
	{
		Rigidbody rb = other.GetComponent<Rigidbody>();
		if (!rb)
		{
			return;
		}

		Vector3 direction = Vector3.zero;

		if (_type == forceFieldType.Implo)
		{
			direction = (transform.position - other.transform.position).normalized;
		}
		else if (_type == forceFieldType.Explo)
		{
			direction = (other.transform.position - transform.position).normalized;
		}
		else if (_type == forceFieldType.Direction)
		{
			direction = transform.forward;
		}
		else if (_type == forceFieldType.Noise)
		{
			direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
		}

		rb.AddForce(direction * _strength);
	}
}
