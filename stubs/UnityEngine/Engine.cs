// Stand-in for the Unity engine's player loop: the host drives frames, registers scenes and assets; plain working code, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
		}

		internal class SceneEntry
		{
			public string name;
			public int buildIndex;
			public Action build;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		internal static List<SceneEntry> scenes = new List<SceneEntry>();
		internal static Scene activeScene = new Scene("", -1);
		internal static bool loadingScene;
		static bool building;
		static List<GameObject> pendingActivation = new List<GameObject>();
		static Dictionary<string, List<MethodInfo>> methodCache = new Dictionary<string, List<MethodInfo>>();

		// Host settings and results.
		public static float frameTime = 0.02f;
		public static bool quitRequested;
		public static event Action<string> log;

		public static void Frame()
		{
			// The clock moves by frameTime on each call, not by elapsed wall-clock time as in
			// Unity.
			Time.frameCountValue++;
			Time.deltaTimeValue = frameTime * Time.timeScale;
			Time.timeValue += Time.deltaTimeValue;
			Time.realtimeValue += frameTime;

			foreach (MonoBehaviour b in ActiveBehaviours())
			{
				if (b.started || !b.enabledValue || !b.awoken || !IsRunning(b))
					continue;
				b.started = true;
				CallLifecycle(b, "Start");
			}
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed)
						c.EngineStep(Time.deltaTimeValue);
			}
			// FixedUpdate runs exactly once per frame here, between the EngineStep pass and
			// Update, whereas Unity runs it zero or more times per frame on its own fixed
			// timestep.
			RunPhase("FixedUpdate");
			RunPhase("Update");
			StepCoroutines();
			StepInvokes();
			RunPhase("LateUpdate");
			while (destroyQueue.Count > 0)
			{
				Object[] queued = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queued)
					DestroyNow(o);
			}
			ProcessSceneLoads();
			Input.EndFrame();
			Rewired.ReInput.EndFrame();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameTime - 1e-4);
			Run(frames);
		}

		// Scenes get their build index in the order they are registered.
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new SceneEntry { name = name, buildIndex = scenes.Count, build = build });
		}

		// Turns go and its children into an asset (prefab): out of the scene, no callbacks, not found by Find.
		public static GameObject MakeAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform child in go.ownTransform.children)
				MakeAsset(child.owner);
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			sceneLoads.Clear();
			scenes.Clear();
			pendingActivation.Clear();
			activeScene = new Scene("", -1);
			building = false;
			loadingScene = false;
			quitRequested = false;
			frameTime = 0.02f;
			Time.ResetClock();
			Application.targetFrameRate = -1;
			Resources.Clear();
			Input.Reset();
		}

		internal static void WriteLog(string line)
		{
			Console.Out.WriteLine(line);
			if (log != null)
				log(line);
		}

		// Live GameObjects (not assets, not destroyed), as a copy safe to iterate while the scene changes.
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.IsLive)
					live.Add(go);
			return live;
		}

		static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						found.Add((MonoBehaviour)c);
			}
			return found;
		}

		static bool IsRunning(MonoBehaviour b)
		{
			return !b.destroyed && (object)b.owner != null && b.owner.IsLive && b.owner.activeInHierarchy;
		}

		static void RunPhase(string method)
		{
			foreach (MonoBehaviour b in ActiveBehaviours())
				if (b.started && b.enabledValue && IsRunning(b))
					CallLifecycle(b, method);
		}

		// ---- activation ----

		internal static void Activate(GameObject go)
		{
			if (building)
				pendingActivation.Add(go);
			else
				ActivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.IsLive || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if ((object)b == null || b.destroyed)
					continue;
				if (!b.awoken)
				{
					b.awoken = true;
					if (b is MonoBehaviour)
						CallLifecycle((MonoBehaviour)b, "Awake");
				}
				if (!go.IsLive || !go.activeInHierarchy)
					return;
				if (b.enabledValue && !b.enableCalled && !b.destroyed)
					CallEnable(b);
			}
			foreach (Transform child in go.ownTransform.children.ToArray())
				ActivateTree(child.owner);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if ((object)b == null)
					continue;
				CallDisable(b);
				if (b is MonoBehaviour)
					StopRoutines((MonoBehaviour)b);
			}
			foreach (Transform child in go.ownTransform.children.ToArray())
				DeactivateTree(child.owner);
		}

		internal static void CallEnable(Behaviour b)
		{
			b.enableCalled = true;
			if (b is MonoBehaviour)
				CallLifecycle((MonoBehaviour)b, "OnEnable");
		}

		internal static void CallDisable(Behaviour b)
		{
			if (!b.enableCalled)
				return;
			b.enableCalled = false;
			if (b is MonoBehaviour)
				CallLifecycle((MonoBehaviour)b, "OnDisable");
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj)
		{
			if (obj)
				destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.IsLive && go.activeInHierarchy)
					DeactivateTree(go);
				DestroyTree(go);
				Transform p = go.ownTransform.parentTransform;
				if ((object)p != null)
					p.children.RemoveAll(t => ReferenceEquals(t, go.ownTransform));
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject instead.");
					return;
				}
				Behaviour b = c as Behaviour;
				if ((object)b != null)
				{
					CallDisable(b);
					if (b.awoken && b is MonoBehaviour)
						CallLifecycle((MonoBehaviour)b, "OnDestroy");
				}
				c.owner.components.RemoveAll(x => ReferenceEquals(x, c));
				c.destroyed = true;
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && b.awoken && !b.destroyed)
					CallLifecycle(b, "OnDestroy");
			}
			foreach (Transform child in go.ownTransform.children.ToArray())
				DestroyTree(child.owner);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.RemoveAll(x => ReferenceEquals(x, go));
		}

		// ---- reflection calls ----

		static List<MethodInfo> MethodsNamed(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "::" + name;
			List<MethodInfo> found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			found = new List<MethodInfo>();
			List<MethodInfo> bases = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					MethodInfo baseDef = m.GetBaseDefinition();
					if (bases.Contains(baseDef))
						continue;
					bases.Add(baseDef);
					found.Add(m);
				}
			}
			methodCache[key] = found;
			return found;
		}

		static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			List<MethodInfo> methods = MethodsNamed(type, name);
			if (hasValue)
			{
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
						return m;
				}
			}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0)
					return m;
			foreach (MethodInfo m in methods)
				return m;
			return null;
		}

		static object Call(MonoBehaviour b, MethodInfo m, object value, bool hasValue)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (hasValue && (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)))
					args[0] = value;
				else
					args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
			}
			object result = null;
			try
			{
				result = m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return result;
		}

		static void CallLifecycle(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in MethodsNamed(b.GetType(), name))
			{
				if (m.GetParameters().Length != 0)
					continue;
				object result = Call(b, m, null, false);
				IEnumerator routine = result as IEnumerator;
				// Any lifecycle message that returns IEnumerator, such as Awake, OnEnable or
				// Update, is started as a coroutine here; of these messages Unity lets only Start
				// run as one.
				if (routine != null)
					StartRoutine(b, routine, null);
				return;
			}
		}

		internal static object CallNamed(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Pick(b.GetType(), name, value, hasValue);
			if (m == null)
			{
				Debug.LogError(b.GetType().Name + " has no method " + name);
				return null;
			}
			return Call(b, m, value, hasValue);
		}

		internal static void Deliver(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			List<GameObject> targets = new List<GameObject>();
			targets.Add(go);
			if (broadcast)
				for (int i = 0; i < targets.Count; i++)
					foreach (Transform child in targets[i].ownTransform.children)
						if (child.owner.activeInHierarchy)
							targets.Add(child.owner);
			bool received = false;
			foreach (GameObject target in targets)
			{
				foreach (Component c in target.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if ((object)b == null || b.destroyed)
						continue;
					MethodInfo m = Pick(b.GetType(), name, value, hasValue);
					if (m == null)
						continue;
					received = true;
					IEnumerator routine = Call(b, m, value, hasValue) as IEnumerator;
					if (routine != null)
						StartRoutine(b, routine, null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!IsRunning(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.owner.objectName + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.methodName = methodName;
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner))
					c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCountValue <= c.yieldFrame)
				return false;
			if (c.waitFor is WaitForSeconds)
				return Time.timeValue >= c.resumeTime;
			if (c.waitFor is Coroutine)
				return ((Coroutine)c.waitFor).done;
			if (c.waitFor is AsyncOperation)
				return ((AsyncOperation)c.waitFor).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					c.done = true;
					return;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				c.waitFor = y;
				c.yieldFrame = Time.frameCountValue;
				if (y is WaitForSeconds)
					c.resumeTime = Time.timeValue + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (!IsRunning(c.owner))
				{
					c.done = true;
					continue;
				}
				if (Ready(c))
					Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void StepInvokes()
		{
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (!inv.owner)
				{
					invokes.Remove(inv);
					continue;
				}
				if (Time.timeValue < inv.time)
					continue;
				invokes.Remove(inv);
				CallNamed(inv.owner, inv.methodName, null, false);
			}
		}

		// ---- Instantiate ----

		// The game only instantiates GameObjects: the copy takes the whole tree.
		internal static GameObject Clone(GameObject source, Transform parent, bool hasParent, bool hasPose, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			CollectTree(source, sources);
			foreach (GameObject s in sources)
			{
				GameObject copy = new GameObject(s.objectName, true);
				map[s] = copy;
				foreach (Component c in s.components)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					map[c] = cc;
				}
			}
			foreach (GameObject s in sources)
			{
				CopyFields(s, map[s], map);
				foreach (Component c in s.components)
					CopyFields(c, map[c], map);
			}
			foreach (GameObject s in sources)
			{
				GameObject copy = (GameObject)map[s];
				copy.destroyed = false;
				copy.isAsset = false;
				copy.keepOnLoad = false;
				foreach (Component c in copy.components)
				{
					c.destroyed = false;
					Behaviour b = c as Behaviour;
					if ((object)b != null)
					{
						b.awoken = false;
						b.started = false;
						b.enableCalled = false;
					}
				}
			}

			GameObject root = (GameObject)map[source];
			root.objectName = source.objectName + "(Clone)";
			Transform rt = root.ownTransform;
			rt.parentTransform = null;
			if (hasParent)
			{
				// Keeps the local values under the new parent, without activating yet.
				rt.parentTransform = parent;
				if ((object)parent != null)
				{
					parent.children.Add(rt);
					if (parent.owner.isAsset)
						MakeAsset(root);
				}
			}
			else if (hasPose)
			{
				rt.localPositionValue = position;
				rt.localRotationValue = rotation;
			}
			else if ((object)source.ownTransform.parentTransform != null)
			{
				rt.localPositionValue = source.ownTransform.position;
				rt.localRotationValue = source.ownTransform.rotation;
			}
			if (root.IsLive && root.activeInHierarchy)
				Activate(root);
			return root;
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.ownTransform.children)
				CollectTree(child.owner, list);
		}

		static readonly object Keep = new object();

		/// <summary>
		/// Every instance field is copied here, private and non-serialized ones included, whereas
		/// Unity's Instantiate copies only serialized fields and leaves the rest as the new
		/// instance's initializers set them.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = CopyValue(f.GetValue(from), map);
					if (!ReferenceEquals(v, Keep))
						f.SetValue(to, v);
				}
			}
		}

		// Object references inside the copy are remapped, outside ones shared; arrays, lists and
		// [Serializable] classes are copied; other reference values keep what the new instance made.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			if (v is Object)
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			Type type = v.GetType();
			if (type.IsValueType || v is string)
				return v;
			if (map.ContainsKey(v))
				return map[v];
			if (type.IsArray)
			{
				Array src = (Array)v;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				map[v] = dst;
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(Element(src.GetValue(i), map), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList dst = (IList)Activator.CreateInstance(type);
				map[v] = dst;
				foreach (object item in src)
					dst.Add(Element(item, map));
				return dst;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System."))
			{
				object dst = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: RuntimeHelpers.GetUninitializedObject(type);
				map[v] = dst;
				CopyFields(v, dst, map);
				return dst;
			}
			return Keep;
		}

		static object Element(object v, Dictionary<object, object> map)
		{
			object copy = CopyValue(v, map);
			return ReferenceEquals(copy, Keep) ? v : copy;
		}

		// ---- scenes ----

		internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
		{
			SceneEntry entry = null;
			foreach (SceneEntry s in scenes)
				if (s.name == name)
					entry = s;
			if (entry == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.scene = entry;
			op.mode = mode;
			sceneLoads.Add(op);
			return op;
		}

		static void ProcessSceneLoads()
		{
			while (sceneLoads.Count > 0)
			{
				AsyncOperation op = sceneLoads[0];
				if (!op.allowSceneActivation)
				{
					op.progress = 0.9f;
					return;
				}
				sceneLoads.RemoveAt(0);
				LoadNow(op.scene, op.mode);
				op.progress = 1f;
				op.done = true;
			}
		}

		static void LoadNow(SceneEntry entry, LoadSceneMode mode)
		{
			loadingScene = true;
			try
			{
				if (mode == LoadSceneMode.Single)
				{
					foreach (GameObject go in SceneObjects())
						if ((object)go.ownTransform.parentTransform == null && !go.keepOnLoad)
							DestroyNow(go);
					activeScene = new Scene(entry.name, entry.buildIndex);
				}
				building = true;
				pendingActivation.Clear();
				try
				{
					entry.build();
				}
				finally
				{
					building = false;
				}
				GameObject[] pending = pendingActivation.ToArray();
				pendingActivation.Clear();
				foreach (GameObject go in pending)
					ActivateTree(go);
			}
			finally
			{
				loadingScene = false;
			}
		}
	}
}
