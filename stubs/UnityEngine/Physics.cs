// Stand-in for the Unity engine's physics types (Rigidbody, colliders, Collision, Physics): plain working code, not Unity's.
namespace UnityEngine
{
	// Forces added during a frame change the velocity at the next engine step; drag slows it and the
	// velocity moves the body. A kinematic body drops its forces and does not move.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag = 0f;
		public bool isKinematic;

		Vector3 pendingForce;

		public void AddForce(Vector3 force)
		{
			pendingForce += force;
		}

		internal override void EngineStep(float dt)
		{
			Vector3 force = pendingForce;
			pendingForce = Vector3.zero;
			if (isKinematic)
				return;
			velocity += force * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		readonly Collider collider;

		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// No collision detection: a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
