// Stand-in for the Unity engine's rendering types (renderers, materials, shaders, textures, meshes, cameras, lights, particles, animators): plain working code, not Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();
		static readonly List<string> propertyNames = new List<string>();

		/// <summary>
		/// A name not seen before gives a new, empty shader with that name, unlike Unity, which
		/// returns null when no shader has that name.
		/// </summary>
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

		internal Material(Material source)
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

		// A property exists once a value was set for it.
		public bool HasProperty(int nameID)
		{
			// An id that PropertyToID never returned throws here, because IDToProperty indexes a
			// list; Unity returns false for it and asks the material's shader rather than the
			// values set so far.
			string name = Shader.IDToProperty(nameID);
			return colors.ContainsKey(name) || textures.ContainsKey(name) || textureOffsets.ContainsKey(name);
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

		// A renderer's materials are its own. Instantiate copies the array but not the tokens, so a
		// copy of a prefab takes copies of the materials when it first uses them.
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

		// The materials as they are, copying none.
		public Material[] sharedMaterials
		{
			get { return mats == null ? new Material[0] : (Material[])mats.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public Color startColor = Color.white;
		public Color endColor = Color.white;
		public float startWidth = 1f;
		public float endWidth = 1f;

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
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
		/// <summary>
		/// Fixed at Unity's default of 0.3 and private here; Unity's Camera.nearClipPlane is a
		/// public property that a script can change.
		/// </summary>
		const float nearClipPlane = 0.3f;

		public float fieldOfView = 60f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// The ray from the camera through the screen point, starting on the near plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * nearClipPlane;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, nearClipPlane);
			Vector3 origin = transform.position + transform.rotation * local;
			return new Ray(origin, origin - transform.position);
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

		/// <summary>
		/// Only sets the flag: no particle is emitted, and isPlaying never goes back to false,
		/// whereas Unity stops a non-looping system once it has finished.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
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

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentStateName = stateName;
		}

		/// <summary>
		/// Switches state at once and ignores transitionDuration, while Unity blends into the new
		/// state over that time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration)
		{
			currentStateName = stateName;
		}
	}
}
