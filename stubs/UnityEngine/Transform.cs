// Stand-in for the Unity engine's Transform (local TRS, parent/children, world values computed through the parents): plain working code, not Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPositionValue = new Vector3(0f, 0f, 0f);
		internal Quaternion localRotationValue = new Quaternion(0f, 0f, 0f, 1f);
		internal Vector3 localScaleValue = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotationValue : Mul(parentTransform.rotation, localRotationValue); }
			set { localRotationValue = (object)parentTransform == null ? value : Mul(Inverse(parentTransform.rotation), value); }
		}

		internal Vector3 lossyScale
		{
			get
			{
				if ((object)parentTransform == null)
					return localScaleValue;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScaleValue.x, p.y * localScaleValue.y, p.z * localScaleValue.z);
			}
		}

		public Vector3 forward
		{
			get { return RotateVector(rotation, new Vector3(0f, 0f, 1f)); }
		}

		public Vector3 right
		{
			get { return RotateVector(rotation, new Vector3(1f, 0f, 0f)); }
		}

		public Vector3 up
		{
			get { return RotateVector(rotation, new Vector3(0f, 1f, 0f)); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return (object)parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part == "")
					continue;
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.owner.objectName == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
					return null;
				t = next;
			}
			return t;
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = owner.activeInHierarchy;
			bool wasLive = owner.IsLive;
			if ((object)parentTransform != null)
				parentTransform.children.RemoveAll(c => ReferenceEquals(c, this));
			parentTransform = p;
			if ((object)p != null)
			{
				p.children.Add(this);
				if (p.owner.isAsset)
					MarkAsset(this);
			}
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = (object)p == null ? new Vector3(1f, 1f, 1f) : p.lossyScale;
				localScaleValue = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			if (!wasLive || !owner.IsLive)
				return;
			bool nowActive = owner.activeInHierarchy;
			if (wasActive && !nowActive)
				Engine.DeactivateTree(owner);
			else if (!wasActive && nowActive)
				Engine.Activate(owner);
		}

		static void MarkAsset(Transform t)
		{
			t.owner.isAsset = true;
			foreach (Transform child in t.children)
				MarkAsset(child);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotationValue = Mul(localRotationValue, Quaternion.Euler(eulers));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		internal void LookAt(Vector3 worldPosition)
		{
			Vector3 p = position;
			Vector3 f = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
			float len = (float)System.Math.Sqrt(f.x * f.x + f.y * f.y + f.z * f.z);
			if (len < 1e-6f)
				return;
			f = new Vector3(f.x / len, f.y / len, f.z / len);
			// right = up x forward, with world up (0,1,0); if forward is straight up or down use world forward as up.
			Vector3 up = new Vector3(0f, 1f, 0f);
			if (System.Math.Abs(f.y) > 0.99999f)
				up = new Vector3(0f, 0f, f.y > 0f ? -1f : 1f);
			Vector3 r = Cross(up, f);
			float rl = (float)System.Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z);
			r = new Vector3(r.x / rl, r.y / rl, r.z / rl);
			Vector3 u = Cross(f, r);
			rotation = FromAxes(r, u, f);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = new Vector3(p.x * localScaleValue.x, p.y * localScaleValue.y, p.z * localScaleValue.z);
			Vector3 r = RotateVector(localRotationValue, s);
			Vector3 local = new Vector3(r.x + localPositionValue.x, r.y + localPositionValue.y, r.z + localPositionValue.z);
			return (object)parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (object)parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 d = new Vector3(q.x - localPositionValue.x, q.y - localPositionValue.y, q.z - localPositionValue.z);
			Vector3 r = RotateVector(Inverse(localRotationValue), d);
			return new Vector3(Div(r.x, localScaleValue.x), Div(r.y, localScaleValue.y), Div(r.z, localScaleValue.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f)
				return new Quaternion(0f, 0f, 0f, 1f);
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z) of the quaternion.
		static Vector3 RotateVector(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v);
			t = new Vector3(2f * t.x, 2f * t.y, 2f * t.z);
			Vector3 ut = Cross(u, t);
			return new Vector3(v.x + q.w * t.x + ut.x, v.y + q.w * t.y + ut.y, v.z + q.w * t.z + ut.z);
		}

		// Rotation whose local x, y, z axes are r, u, f (orthonormal).
		static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f)
		{
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			if (trace > 0f)
			{
				float s = (float)System.Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			if (m00 > m11 && m00 > m22)
			{
				float s = (float)System.Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22)
			{
				float s = (float)System.Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			float s2 = (float)System.Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2);
		}
	}
}
