// Stand-in for the engine's Application and assets: art is a blank placeholder, a missing prefab a blank
// GameObject, text assets are read from the data files under a part's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// These are fixed here: always playing, never the editor, always Android, English and
		/// reachable over the local network, where Unity reports the real state of the running
		/// player.
		/// </summary>
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string streamingAssetsPath => Path.Combine(Resources.RepoRoot, "StreamingAssets");
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		// The frame loop ends after the current frame, with OnApplicationQuit.
		public static void Quit() => EngineLoop.RequestQuit();
		/// <summary>
		/// Here this only logs the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static string version => "1.0";
	}

	public enum RuntimePlatform { OSXWebPlayer = 3, WindowsWebPlayer = 5, IPhonePlayer = 8, Android = 11 }
	public enum ThreadPriority { High = 4 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static string root;

		// The repository: UNITY_STANDIN_ROOT, else the first folder holding Pool.slnx above the current or the program's folder.
		internal static string RepoRoot => root ??= Environment.GetEnvironmentVariable("UNITY_STANDIN_ROOT") is string r && r != "" ? r
			: new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }.Select(FindRoot).FirstOrDefault(d => d != null)
			?? Directory.GetCurrentDirectory();

		static string FindRoot(string dir)
		{
			for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Pool.slnx"))) return d.FullName;
			return null;
		}

		// <repo>/<part>/Resources/<path>.<any extension>
		static string DataFile(string path) =>
			Directory.GetDirectories(RepoRoot).Select(p => Path.Combine(p, "Resources", Path.GetDirectoryName(path)))
				.Where(Directory.Exists)
				.SelectMany(d => Directory.GetFiles(d, Path.GetFileName(path) + ".*"))
				.FirstOrDefault(f => !f.EndsWith(".meta"));

		/// <summary>
		/// Unity gives null for a path with no asset, but here only a TextAsset load does. Every
		/// other type gets a blank placeholder, kept for that path.
		/// </summary>
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		// One object per path for every load whose type it fits; a text asset only if its data file is there.
		static Object Load(string path, Type type)
		{
			lock (loaded)
			{
				var o = loaded.Where(e => e.Key.Item1 == path && e.Value && type.IsInstanceOfType(e.Value)).Select(e => e.Value).FirstOrDefault();
				if (o) return o;
				var file = DataFile(path);
				if (type.IsAssignableFrom(typeof(TextAsset)) && file != null) o = new TextAsset(File.ReadAllBytes(file));
				else if (type == typeof(TextAsset)) return null;
				else o = Placeholder(type, path);
				return loaded[(path, type)] = o;
			}
		}

		internal static Object Placeholder(Type type, string path)
		{
			var name = Path.GetFileName(path);
			var o = type.IsAssignableFrom(typeof(GameObject)) ? new GameObject(name, false)
				: typeof(Component).IsAssignableFrom(type) ? new GameObject(name, false).AddComponent(type)
				: type == typeof(Texture) ? new Texture2D(2, 2)
				: type == typeof(Sprite) ? new Sprite(new Texture2D(2, 2))
				: (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Done at once and in full here, where Unity loads over later frames and reports progress
		/// along the way.
		/// </summary>
		public bool isDone => true;
		public float progress => 1f;
	}

	public class ResourceRequest : AsyncOperation
	{
		internal ResourceRequest(Object asset) => this.asset = asset;
		public Object asset { get; }
	}

	public class TextAsset : Object
	{
		readonly byte[] bytes;
		internal TextAsset(byte[] bytes) => this.bytes = bytes;
		public string text => new StreamReader(new MemoryStream(bytes), true).ReadToEnd();
	}

	public class Texture : Object
	{
		public int width { get; protected set; } = 2;
		public int height { get; protected set; } = 2;
	}

	public class Texture2D : Texture
	{
		internal Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
		Texture2D() { }
	}

	public sealed class Sprite : Object
	{
		internal Sprite(Texture2D texture) => this.texture = texture;
		Sprite() : this(new Texture2D(2, 2)) { }
		public Texture2D texture { get; }
		public Rect rect => new Rect(0, 0, texture.width, texture.height);
		// In world units, at 100 pixels a unit, around the centre.
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(texture.width / 100f, texture.height / 100f));
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 center { get; }
		public Vector3 size { get; private set; }
		public Vector3 min => center - size * 0.5f;
		public Vector3 max => center + size * 0.5f;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
		public void Expand(Vector3 amount) => size += amount;
	}

	// Keeps the values set on it, by property name.
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Material source)
		{
			foreach (var v in source.values) values[v.Key] = v.Value;
		}
		Material() { }

		public Color color { get => Get("_Color", Color.white); set => values["_Color"] = value; }
		public Texture mainTexture { get => Get<Texture>("_MainTex", null); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

		T Get<T>(string key, T otherwise) => values.TryGetValue(key, out var v) ? (T)v : otherwise;
		public void SetVector(string name, Vector4 value) => values[name] = value;
		public void SetTexture(string name, Texture value) => values[name] = value;
		public Vector2 GetTextureOffset(string name) => Get(name + "_ST.offset", Vector2.zero);
		public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST.offset"] = value;
	}

	public class Renderer : Component
	{
		Material shared, own;
		// Reading it gives the renderer its own copy of the material it was given.
		public Material material
		{
			get => own ??= shared == null ? null : new Material(shared);
			set { shared = value; own = null; }
		}
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
		/// <summary>
		/// Only the first material is kept and given back here, where Unity keeps every material in
		/// the array.
		/// </summary>
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public Bounds bounds => sprite == null ? new Bounds(transform.position, Vector3.zero)
			: new Bounds(transform.TransformPoint(sprite.bounds.center), Vector3.Scale(sprite.bounds.size, transform.lossyScale));
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Always zero here, where Unity gives the clip's length in seconds.
		/// </summary>
		public float length => 0f;
	}

	public class Font : Object { }
}
