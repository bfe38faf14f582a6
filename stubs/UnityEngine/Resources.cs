// Stand-in for Unity's Resources and assets (blank scene): prefabs built from Resources/prefabs.txt, TextAssets read from Resources/, blank art.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unity loads assets packed into the build's Resources folders; this stub reads loose files
	/// from a Resources directory on disk and builds GameObjects from prefabs.txt.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, (List<string> children, List<(string, float)> events)> prefabs;

		internal static void Clear() { cache.Clear(); prefabs = null; }

		static string Dir
		{
			get
			{
				string d = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Directory.Exists(d) ? d : Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (path == null) return null;
			string key = type.FullName + "|" + path;
			if (cache.TryGetValue(key, out var hit) && hit) return hit;
			Object o = Make(path, type);
			if (o != null) cache[key] = o;
			return o;
		}

		/// <summary>
		/// For a non-abstract Object type with no matching file, this stub still returns a new
		/// blank instance named after the path, where Unity returns null.
		/// </summary>
		static Object Make(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				var t = ReadText(path);
				if (t != null && (type == typeof(TextAsset) || Prefab(path) == null)) return t;
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject)) return Template(path);
			if (typeof(Component).IsAssignableFrom(type)) return Template(path).GetComponent(type);
			if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
			{
				var o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
				return o;
			}
			return null;
		}

		static TextAsset ReadText(string path)
		{
			foreach (var ext in new[] { ".txt", ".json", ".bytes", "" })
			{
				string f = Path.Combine(Dir, path + ext);
				if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		static (List<string> children, List<(string, float)> events)? Prefab(string path)
		{
			if (prefabs == null)
			{
				prefabs = new Dictionary<string, (List<string>, List<(string, float)>)>(StringComparer.OrdinalIgnoreCase);
				string f = Path.Combine(Dir, "prefabs.txt");
				if (File.Exists(f))
					foreach (var raw in File.ReadAllLines(f))
					{
						string line = raw.Trim();
						if (line.Length == 0 || line.StartsWith("#")) continue;
						int at = line.IndexOf(" @ ", StringComparison.Ordinal), colon = line.IndexOf(':');
						string p = (at >= 0 ? line.Substring(0, at) : colon >= 0 ? line.Substring(0, colon) : line).Trim();
						if (!prefabs.TryGetValue(p, out var e)) prefabs[p] = e = (new List<string>(), new List<(string, float)>());
						if (at >= 0)
						{
							var parts = line.Substring(at + 3).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
							float d = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 0f;
							if (parts.Length > 0) e.Item2.Add((parts[0], d));
						}
						else if (colon >= 0)
							e.Item1.AddRange(line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0));
					}
			}
			return prefabs.TryGetValue(path, out var r) ? r : null;
		}

		static GameObject Template(string path)
		{
			var root = new GameObject(Path.GetFileName(path)) { template = true };
			Engine.roots.Remove(root);
			Engine.RefreshActive(root);
			Children(root, path);
			return root;
		}

		internal static List<string> Listed(string key) => Prefab(key)?.children;
		internal static List<(string, float)> Events(string key) => Prefab(key)?.events;

		// the children prefabs.txt lists under a prefab's path, or under a component's type name for the object that holds it in a scene
		internal static void Children(GameObject root, string key)
		{
			var p = Prefab(key);
			if (p == null) return;
			if (p.Value.events.Count > 0) root.events = p.Value.events;
			foreach (var child in p.Value.children)
			{
				if (child.StartsWith("-") || child.Contains('=') || child.Contains('*') || child.Contains('~')) continue;
				Transform t = root.transform;
				string[] typed = child.Split('#'); // `name#Type`: the child holds that component (found by GetComponentsInChildren)
				foreach (var part in typed[0].Split('/', StringSplitOptions.RemoveEmptyEntries)) // `#Type` alone: on the root
				{
					var next = t.Find(part.TrimStart('!'));
					if (next == null) { next = new GameObject(part.TrimStart('!')).transform; next.SetParent(t, false); if (part.StartsWith("!")) next.gameObject.SetActive(false); } // `!name`: closed in the scene
					t = next;
				}
				if (typed.Length > 1) t.gameObject.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typed[1])).First(x => x != null));
			}
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which unloads assets nothing references any
		/// more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		public byte[] bytes => data;
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// These calls go to Resources instead of to a bundle's own contents.
		/// </summary>
		public Object Load(string name, Type type) => Resources.Load(name, type);
		public Object LoadAsset(string name, Type type) => Resources.Load(name, type);
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new Shader with that name, where Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get; set; }
		public void SetColor(string name, Color value) => props[name] = value;
		public Color GetColor(string name) => props.TryGetValue(name, out var v) ? (Color)v : Color.white;
		public void SetFloat(string name, float value) => props[name] = value;
		public float GetFloat(string name) => props.TryGetValue(name, out var v) ? (float)v : 0f;
		public void SetTextureOffset(string name, Vector2 value) => props[name + "_ST_offset"] = value;
		public Vector2 GetTextureOffset(string name) => props.TryGetValue(name + "_ST_offset", out var v) ? (Vector2)v : Vector2.zero;
		public void SetTextureScale(string name, Vector2 value) => props[name + "_ST_scale"] = value;
		public Vector2 GetTextureScale(string name) => props.TryGetValue(name + "_ST_scale", out var v) ? (Vector2)v : Vector2.one;
	}
}
