// Stand-in for the Unity engine's Resources: assets the host registered by path, else blank placeholders; plain working code, not Unity's.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();
		static Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		// Host hook: makes asset loadable at path (a GameObject becomes a prefab asset).
		public static void Add(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if ((object)go != null)
				Engine.MakeAsset(go);
			registered.RemoveAll(e => e.Key == path);
			registered.Add(new KeyValuePair<string, Object>(path, asset));
		}

		// Without a type there is nothing to make a placeholder of: a missing asset gives null.
		public static Object Load(string path)
		{
			foreach (KeyValuePair<string, Object> e in registered)
				if (e.Key == path)
					return e.Value;
			return null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (KeyValuePair<string, Object> e in registered)
				if (e.Key == path && systemTypeInstance.IsInstanceOfType(e.Value))
					return e.Value;
			if (systemTypeInstance == typeof(Object) || systemTypeInstance.IsAbstract)
				return null;
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (placeholders.TryGetValue(key, out cached))
				return cached;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object made;
			if (systemTypeInstance == typeof(GameObject))
			{
				GameObject go = Engine.MakeAsset(new GameObject(name));
				go.AddComponent<MeshFilter>();
				go.AddComponent<MeshRenderer>();
				made = go;
			}
			else
			{
				bool hasDefault = systemTypeInstance.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
				made = (Object)(hasDefault ? Activator.CreateInstance(systemTypeInstance, true) : RuntimeHelpers.GetUninitializedObject(systemTypeInstance));
				made.objectName = name;
			}
			placeholders[key] = made;
			return made;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> e in registered)
				if ((e.Key == path || e.Key.StartsWith(path + "/")) && systemTypeInstance.IsInstanceOfType(e.Value))
					found.Add(e.Value);
			return found.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.progress = 1f;
			op.done = true;
			return op;
		}

		internal static void Clear()
		{
			registered.Clear();
			placeholders.Clear();
		}
	}
}
