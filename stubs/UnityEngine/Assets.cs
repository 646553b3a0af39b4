// Stand-in for Unity's assets and built-in components (UnityEngine): materials, textures, renderers,
// meshes, text, cameras, animation, audio, Resources, PlayerPrefs and WWW. There is no renderer and no
// sound device: what a person would see or hear is printed instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public enum RenderTextureFormat { RGB565 }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			values = new Dictionary<string, object>(source.values);
		}

		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => values.TryGetValue("_Color", out var c) ? (Color)c : new Color(1, 1, 1); set => SetColor("_Color", value); }
		public void SetTexture(string property, Texture texture) => values[property] = texture;
		public Texture GetTexture(string property) => values.TryGetValue(property, out var t) ? (Texture)t : null;
		public void SetFloat(string property, float value) => values[property] = value;
		public void SetColor(string property, Color value) => values[property] = value;
		public void SetTextureOffset(string property, Vector2 offset) => values[property + "_ST"] = offset;
		public Vector2 GetTextureOffset(string property) => values.TryGetValue(property + "_ST", out var o) ? (Vector2)o : new Vector2(0, 0);
	}

	public class Renderer : Component
	{
		Material current;
		bool own;

		/// <summary>The material the renderer uses now, shared with others until material makes it its own.</summary>
		public Material sharedMaterial { get => current; set { current = value; own = false; } }

		public Material material
		{
			get
			{
				if (!own) current = current == null ? new Material((Shader)null) : new Material(current);
				own = true;
				return current;
			}
			set { current = value; own = true; }
		}

		internal override void copyFrom(Component original, Dictionary<Object, Object> map)
		{
			var r = (Renderer)original;
			own = r.own;
			current = r.own ? new Material(r.current) : r.current;
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool own;

		/// <summary>This filter's own copy of the mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (!own) sharedMesh = new Mesh { vertices = sharedMesh.vertices };
				own = true;
				return sharedMesh;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		internal TextAsset(string text) { this.text = text; }
	}

	/// <summary>Prints its text, with its object's name, whenever the text changes.</summary>
	public class TextMesh : Component
	{
		string shown = "";

		public string text
		{
			get => shown;
			set
			{
				if (value == shown) return;
				shown = value;
				Debug.Log("[" + name + "] " + value?.Replace("\n", "\\n"));
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera current;
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;

		/// <summary>Draws nothing: there is no renderer here.</summary>
		public void Render() { }

		/// <summary>A perspective projection from fieldOfView and the screen's aspect.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = p.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	/// <summary>Plays clips by name; each lasts the prefab's clipLength. Prints the clip it starts.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1;
		[NonSerialized] float endsAt = -1;
		public bool isPlaying => Time.time < endsAt;

		public bool Play(string clip)
		{
			endsAt = Time.time + clipLength;
			Debug.Log("[" + name + "] animation " + clip);
			return true;
		}

		public void CrossFade(string clip, float fadeLength) => Play(clip);
	}

	public class AudioClip : Object { }

	/// <summary>Stands in for the sound device: prints the clip it starts, its volume, pauses and resumes.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float level = 1;

		public float volume
		{
			get => level;
			set { if (value != level) Debug.Log("[" + name + "] volume " + value); level = value; }
		}

		public void Play() => Debug.Log("[" + name + "] plays " + clip?.name + (loop ? " looping" : "") + " at volume " + level);
		public void PlayOneShot(AudioClip clip) => Debug.Log("[" + name + "] plays " + clip?.name + " at volume " + level);
		public void Pause() => Debug.Log("[" + name + "] paused");
		public void UnPause() => Debug.Log("[" + name + "] resumed");
	}

	/// <summary>The game's data files (Resources/ beside the program), the host's prefabs, and blank art.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue(path, out var found)) return found;
			var folder = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			Object loaded = null;
			if (file != null) loaded = new TextAsset(File.ReadAllText(file));
			else if (typeof(Texture).IsAssignableFrom(type)) loaded = new Texture2D();
			else if (type == typeof(AudioClip)) loaded = new AudioClip();
			if (loaded != null) loaded.name = path;
			return cache[path] = loaded;
		}
	}

	/// <summary>Kept in a file under Application.persistentDataPath, so a save outlives a restart.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;
		static string loadedFrom;
		static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> prefs
		{
			get
			{
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void SetInt(string key, int value) => prefs[key] = value.ToString();
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? v : "";

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>A real HTTP GET; HttpClient's standard proxy variables apply. A coroutine waits until it is done.</summary>
	public class WWW
	{
		readonly string url;
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		byte[] body = new byte[0];
		string failure;
		bool finished;

		public WWW(string url)
		{
			this.url = url;
			request = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetAsync(url);
		}

		internal bool finish()
		{
			if (finished) return true;
			try
			{
				var response = request.Result;
				body = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
			finished = true;
			return true;
		}

		public string error { get { finish(); return failure; } }
		public string text { get { finish(); return Encoding.UTF8.GetString(body); } }
		public Texture2D texture { get { finish(); return new Texture2D { name = url }; } }
	}
}
