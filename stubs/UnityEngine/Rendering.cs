// Stands in for the engine's rendering: cameras, renderers, materials, shaders, textures, lights,
// render settings, particles, halos, gizmos, GUI and image blits. They hold the values set on them
// (a camera also works out its viewport points) and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		/// <summary>
		/// This aspect is read-only and always the screen's width over its height, whereas Unity's
		/// can be set and otherwise follows the camera's pixel rectangle.
		/// </summary>
		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (go.destroyed || !go.CompareTag("MainCamera") || !go.activeInHierarchy) continue;
					foreach (Component c in go.components)
					{
						Camera camera = c as Camera;
						if (camera != null && camera.enabled) return camera;
					}
				}
				return null;
			}
		}

		// x and y in 0..1 of the view, z the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = 2f * position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float width = height * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[1];
		Material instance;
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				if (shared.Length == 0) shared = new Material[1];
				shared[0] = value;
			}
		}

		// This renderer's own copy of its material, made the first time it is asked for.
		public Material material
		{
			get
			{
				Material m = sharedMaterial;
				if (m == null) return null;
				if (!ReferenceEquals(m, instance))
				{
					instance = new Material(m);
					instance.name = m.name + " (Instance)";
					shared[0] = instance;
				}
				return instance;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				// Only the first slot gets its own copy here, whereas Unity's materials gives
				// every slot an instance.
				if (shared.Length > 0) { Material first = material; }
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader(string name)
		{
			this.name = name;
		}

		public static Shader Find(string name)
		{
			Shader s;
			// An unknown name makes a new shader here, whereas Unity's Shader.Find gives null for
			// a shader it cannot find.
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
			if (shader != null) name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : default(Color);
		}

		public float GetFloat(string name)
		{
			float f;
			return floats.TryGetValue(name, out f) ? f : 0f;
		}

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			return vectors.TryGetValue(name, out v) ? v : default(Vector4);
		}

		public Texture GetTexture(string name)
		{
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
	}

	public static class Graphics
	{
		/// <summary>
		/// Nothing is copied here, whereas Unity draws source into dest through the material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static Material skybox { get; set; }

		internal static void Reset()
		{
			ambientLight = default(Color);
			fog = false;
			fogColor = default(Color);
			skybox = null;
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		[System.Obsolete("emissionRate property is deprecated. Use emission.rateOverTime, emission.rateOverDistance, emission.rateOverTimeMultiplier or emission.rateOverDistanceMultiplier instead.")]
		public float emissionRate { get; set; }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Halo : Behaviour
	{
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public static class GUI
	{
		public static string TextArea(Rect position, string text)
		{
			// The text is given back unchanged, whereas Unity draws an editable box and returns
			// the edited text.
			return text;
		}
	}
}
