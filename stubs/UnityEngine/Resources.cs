// Stand-in for the Unity engine's Resources: assets the host registered by path, else blank placeholders; plain working code, not Unity's.
using System;
using System.Collections.Generic;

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
			string key = path + "|" + systemTypeInstance.FullName;
			Object made;
			if (placeholders.TryGetValue(key, out made))
				return made;
			if (systemTypeInstance == typeof(GameObject))
			{
				GameObject go = Engine.MakeAsset(new GameObject());
				go.AddComponent<MeshFilter>();
				go.AddComponent<MeshRenderer>();
				made = go;
			}
			else
			{
				made = (Object)Activator.CreateInstance(systemTypeInstance);
			}
			made.objectName = path.Substring(path.LastIndexOf('/') + 1);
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
