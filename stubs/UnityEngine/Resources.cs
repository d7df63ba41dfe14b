// Stand-in for the game engine's Resources (headless; see README).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// Reads files under <Application.dataPath>/Resources (the path without extension, as the engine takes
	// it); a prefab there is a ".prefab" file listing its children's paths; art that is not there comes back
	// as a blank placeholder: a texture, sound, material, mesh, clip or prefab.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = path + "|" + (systemTypeInstance != null ? systemTypeInstance.FullName : string.Empty);
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && asset) return asset;

			string name = Path.GetFileName(path);
			string file = FindFile(path);
			if (file != null) asset = FromFile(name, file, File.ReadAllBytes(file), systemTypeInstance);
			else asset = Placeholder(name, systemTypeInstance ?? GuessType(path));
			if (asset != null) s_Loaded[key] = asset;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Loaded))
			{
				if (ReferenceEquals(pair.Value, assetToUnload)) s_Loaded.Remove(pair.Key);
			}
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static string FindFile(string path)
		{
			string full = Path.Combine(Path.Combine(Application.dataPath, "Resources"), path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) return f;
			}
			return null;
		}

		// An untyped load of missing art: the folder names the kind ("Texture/...", "Material/...").
		static Type GuessType(string path)
		{
			string folder = path.Split('/')[0];
			if (folder.StartsWith("Texture", StringComparison.OrdinalIgnoreCase)) return typeof(Texture2D);
			if (folder.StartsWith("Material", StringComparison.OrdinalIgnoreCase)) return typeof(Material);
			return typeof(GameObject);
		}

		// The asset a file holds: its bytes for data (TextAsset), a blank object of the asked (or the
		// extension's) kind for art.
		internal static Object FromFile(string name, string fileName, byte[] bytes, Type type)
		{
			if (type == null || type == typeof(Object))
			{
				switch (Path.GetExtension(fileName).ToLowerInvariant())
				{
					case ".txt": case ".bytes": case ".xml": case ".json": case ".csv": case ".dat": type = typeof(TextAsset); break;
					case ".png": case ".jpg": case ".jpeg": case ".tga": case ".exr": type = typeof(Texture2D); break;
					case ".wav": case ".ogg": case ".mp3": type = typeof(AudioClip); break;
					case ".mat": type = typeof(Material); break;
					case ".anim": type = typeof(AnimationClip); break;
					case ".asset": type = typeof(Mesh); break;
					default: type = typeof(GameObject); break;
				}
			}
			if (type == typeof(TextAsset)) return new TextAsset(name, bytes);
			if (type == typeof(GameObject) && Path.GetExtension(fileName).ToLowerInvariant() == ".prefab") return Prefab(name, bytes);
			if (type == typeof(AnimationClip)) return AnimationClip.FromText(name, bytes);
			return Placeholder(name, type);
		}

		// A view: a ".prefab" text file whose lines are the paths of the children to make, in order; a
		// path written after a "-" is made inactive, as the prefab saved it; a line "@<clip>" gives the
		// root an Animation whose default clip is <clip> (blank); a type named after a "+" is a script
		// the prefab's root holds.
		static GameObject Prefab(string name, byte[] bytes)
		{
			GameObject prefab = GameObject.CreateAsset(name);
			using (StringReader reader = new StringReader(System.Text.Encoding.UTF8.GetString(bytes)))
			{
				string line;
				while (null != (line = reader.ReadLine()))
				{
					string path = line.Trim();
					if (path.StartsWith("@")) prefab.GetComponent<Animation>().clip = new AnimationClip(path.Substring(1));
					else if (path.StartsWith("-")) prefab.transform.Find(path.Substring(1)).gameObject.SetActive(false);
					else if (path.StartsWith("+")) prefab.AddComponent(EngineLoop.FindComponentType(path.Substring(1)));
					else if (path.Length > 0) prefab.transform.Find(path);
				}
			}
			return prefab;
		}

		// A blank asset of that kind under that name; data (TextAsset) is never made up.
		internal static Object Placeholder(string name, Type type)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreateAsset(name);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(name);
			if (type == typeof(AudioClip)) return new AudioClip(name);
			if (type == typeof(Material)) return new Material(name);
			if (type == typeof(Mesh)) return new Mesh(name);
			if (type == typeof(AnimationClip)) return new AnimationClip(name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = GameObject.CreateAsset(name);
				return prefab.GetComponent(type);
			}
			return null;
		}
	}
}
