// Stand-in for the Unity engine (UnityEngine): textures, materials, renderers, the orthographic camera, particle systems and Resources.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// a blank placeholder of the given size
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;

		internal Material() { }

		public Material(Shader shader)
		{
			m_name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			m_name = source.m_name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// This stub gives a new Shader for any name, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { m_name = name }; }
	}

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool instanced;

		public bool enabled { get; set; } = true;

		// as in Unity, the first use of material gives this renderer its own copy
		public Material material
		{
			get
			{
				if (!instanced)
				{
					shared = shared == null ? new Material() : new Material(shared);
					instanced = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 3.6f;
		public float nearClipPlane { get; set; } = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.m_ActiveH && g.Live && g.CompareTag("MainCamera") ? g.GetComponent<Camera>() : null;
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		float Unit { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// The camera's rotation is ignored here, whereas Unity maps points through the camera's
		/// full transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * Unit, c.y + (position.y - Screen.height / 2f) * Unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / Unit + Screen.width / 2f, (position.y - c.y) / Unit + Screen.height / 2f, position.z - c.z);
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed { get; set; } = 1;
		[field: System.NonSerialized] public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Resources
	{
		// what the host registered for the path, made once and kept as an asset
		public static Object Load(string path)
		{
			Object o;
			if (Host.made.TryGetValue(path, out o) && o != null)
			{
				return o;
			}
			Func<Object> make;
			if (!Host.makers.TryGetValue(path, out make))
			{
				return null;
			}
			Engine.Build(() =>
			{
				o = make();
				if (o is GameObject)
				{
					Host.Asset((GameObject)o);
				}
			});
			Host.made[path] = o;
			return o;
		}

		/// <summary>
		/// This stub reports completion at once, unlike Unity, where the operation finishes over
		/// later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}
}
