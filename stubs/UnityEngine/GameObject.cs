// Stand-in for the Unity engine's GameObject (components, activation, tags, lookup, messages): plain working code, not Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform ownTransform;
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal bool keepOnLoad;

		/// <summary>
		/// A plain field, so any string can be stored here, whereas Unity's tag setter throws
		/// UnityException for a tag that is not defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			objectName = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		// Used by Instantiate: the copy fills in the components itself.
		internal GameObject(string name, bool bare)
		{
			objectName = name;
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue)
					return false;
				Transform p = ownTransform.parentTransform;
				return (object)p == null || p.owner.activeInHierarchy;
			}
		}

		// In the running scene: not a prefab/asset and not destroyed.
		internal bool IsLive
		{
			get { return !isAsset && !destroyed; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!IsLive)
				return;
			if (was && !activeInHierarchy)
				Engine.DeactivateTree(this);
			else if (!was && activeInHierarchy)
				Engine.Activate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in go.ownTransform.children)
				CollectInChildren(child.owner, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = ownTransform; (object)t != null; t = t.parentTransform)
			{
				if (!t.owner.activeInHierarchy)
					continue;
				foreach (Component c in t.owner.components)
					if (c is T)
						return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type needed = ((RequireComponent)a).required;
				if (GetComponent(needed) == null)
					AddComponent(needed);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is Behaviour && IsLive && activeInHierarchy)
				Engine.Activate(this);
			return c;
		}

		public void SendMessage(string methodName)
		{
			Engine.Deliver(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Deliver(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Deliver(this, methodName, null, false, options, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Deliver(this, methodName, value, true, options, false);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			Engine.Deliver(this, methodName, value, true, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Engine.Deliver(this, methodName, null, false, options, true);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Deliver(this, methodName, value, true, options, true);
		}

		// An active object by name; "a/b" finds a b whose parent is a.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Transform t = go.ownTransform;
				int i = parts.Length - 1;
				while (i >= 0 && (object)t != null && t.owner.objectName == parts[i])
				{
					t = t.parentTransform;
					i--;
				}
				if (i < 0)
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just finds nothing here and gives null, unlike Unity, which
		/// throws UnityException when the tag does not exist.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
