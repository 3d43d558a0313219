// Stand-in for the Unity engine's rendering types (renderers, materials, shaders, textures, meshes, cameras, lights, particles, animators): plain working code, not Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
		static readonly List<string> propertyNames = new List<string>();

		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!propertyIds.TryGetValue(name, out id))
			{
				id = propertyNames.Count;
				propertyNames.Add(name);
				propertyIds[name] = id;
			}
			return id;
		}

		internal static string IDToProperty(int id)
		{
			return propertyNames[id];
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public Shader shader;

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; }
			set { textures["_MainTex"] = value; }
		}

		public bool HasProperty(string name)
		{
			return colors.ContainsKey(name) || textures.ContainsKey(name) || textureOffsets.ContainsKey(name);
		}

		public bool HasProperty(int nameID)
		{
			return HasProperty(Shader.IDToProperty(nameID));
		}

		public Color GetColor(string name)
		{
			return colors.TryGetValue(name, out Color c) ? c : Color.white;
		}

		public Color GetColor(int nameID)
		{
			return GetColor(Shader.IDToProperty(nameID));
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		public void SetColor(int nameID, Color value)
		{
			SetColor(Shader.IDToProperty(nameID), value);
		}

		public Vector2 GetTextureOffset(string name)
		{
			return textureOffsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			textureOffsets[name] = value;
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;

		public Mesh mesh
		{
			get
			{
				if (_mesh == null)
					_mesh = new Mesh();
				return _mesh;
			}
			set { _mesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible = true;

		readonly object selfToken = new object();
		object instancedToken;
		Material[] mats;

		void EnsureInstances()
		{
			if (instancedToken == selfToken)
				return;
			if (mats == null || mats.Length == 0)
			{
				mats = new Material[] { new Material() };
			}
			else
			{
				for (int i = 0; i < mats.Length; i++)
				{
					if (mats[i] == null)
						continue;
					Material instance = new Material(mats[i]);
					instance.name = mats[i].name + " (Instance)";
					mats[i] = instance;
				}
			}
			instancedToken = selfToken;
		}

		public Material material
		{
			get
			{
				EnsureInstances();
				return mats[0];
			}
			set { materials = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				EnsureInstances();
				return (Material[])mats.Clone();
			}
			set
			{
				mats = (Material[])value.Clone();
				instancedToken = selfToken;
			}
		}

		public Material sharedMaterial
		{
			get { return mats != null && mats.Length > 0 ? mats[0] : null; }
			set
			{
				mats = new Material[] { value };
				instancedToken = null;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> positions = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public Color startColor = Color.white;
		public Color endColor = Color.white;
		public float startWidth = 1f;
		public float endWidth = 1f;

		public int positionCount
		{
			get { return positions.Count; }
			set
			{
				while (positions.Count > value)
					positions.RemoveAt(positions.Count - 1);
				while (positions.Count < value)
					positions.Add(Vector3.zero);
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;

		float? fixedAspect;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		public float aspect
		{
			get { return fixedAspect ?? (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public void ResetAspect()
		{
			fixedAspect = null;
		}

		public int pixelWidth { get { return Screen.width; } }

		public int pixelHeight { get { return Screen.height; } }

		float HalfHeightAt(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(local.z);
			return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : (origin - transform.position).normalized;
			return new Ray(origin, direction);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public Texture cookie;
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	public static class RenderSettings
	{
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.gray;
		public static float fogStartDistance = 0f;
		public static float fogEndDistance = 300f;
		public static Color ambientLight = Color.gray;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public Color startColor
			{
				get { return system.startColor; }
				set { system.startColor = value; }
			}
		}

		public Color startColor = Color.white;
		public float emissionRate = 10f;

		public bool isPlaying { get; private set; }

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public string currentStateName { get; private set; }
		public float currentStateTime { get; private set; }

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return floats.TryGetValue(name, out float v) ? v : 0f;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentStateName = stateName;
			currentStateTime = normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration)
		{
			currentStateName = stateName;
			currentStateTime = 0f;
		}
	}
}
