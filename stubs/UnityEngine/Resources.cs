// Stand-in for the engine (UnityEngine): Resources.Load from the "Resources" folder beside the game's assembly, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;

		internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }

		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
	}

	public static class Resources
	{
		// Finds <path>.<ext> by the path without extension: text files give a TextAsset, sounds an AudioClip, images a Texture2D.
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
			{
				switch (Path.GetExtension(file).ToLowerInvariant())
				{
					case ".xml": case ".txt": case ".json": return new TextAsset(name, File.ReadAllBytes(file));
					case ".wav": return AudioClip.FromWav(name, File.ReadAllBytes(file));
					case ".ogg": case ".mp3": return new AudioClip { name = name };
					case ".png": case ".jpg": return new Texture2D(0, 0) { name = name };
				}
			}
			return null;
		}
	}
}
