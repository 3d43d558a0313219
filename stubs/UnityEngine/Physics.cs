// Stand-in for the Unity engine's physics types (Rigidbody, colliders, Collision, Physics): plain working code, not Unity's.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public float mass = 1f;
		public bool isKinematic;

		Vector3 pendingForce;
		Vector3 pendingVelocityChange;
		Vector3 pendingTorque;
		Vector3 pendingAngularChange;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingForce += force / mass; break;
				case ForceMode.Acceleration: pendingForce += force; break;
				case ForceMode.Impulse: pendingVelocityChange += force / mass; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}

		public void AddTorque(Vector3 torque)
		{
			AddTorque(torque, ForceMode.Force);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingTorque += torque / mass; break;
				case ForceMode.Acceleration: pendingTorque += torque; break;
				case ForceMode.Impulse: pendingAngularChange += torque / mass; break;
				case ForceMode.VelocityChange: pendingAngularChange += torque; break;
			}
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}

		internal override void EngineStep(float dt)
		{
			if (isKinematic)
			{
				pendingForce = pendingVelocityChange = pendingTorque = pendingAngularChange = Vector3.zero;
				return;
			}

			velocity += pendingForce * dt + pendingVelocityChange;
			angularVelocity += pendingTorque * dt + pendingAngularChange;
			pendingForce = pendingVelocityChange = pendingTorque = pendingAngularChange = Vector3.zero;

			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);

			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f)
				transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public Collision(Collider collider) : this(collider, Vector3.zero) { }

		public Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
