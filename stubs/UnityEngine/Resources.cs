// Stand-in for UnityEngine.Resources and TextAsset: text files from the Resources folder beside the program, and assets the host registered.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;
		public TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

		// The folder text assets are read from (default: Resources beside the program).
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Host side: make an asset (a prefab made with EngineHost.Prefab, an AudioClip, a Texture ...) loadable by path.
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (assets.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset t;
			if (texts.TryGetValue(path, out t)) return t;
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta"))
					return texts[path] = new TextAsset(file, File.ReadAllBytes(f));
			return null;
		}
	}
}
