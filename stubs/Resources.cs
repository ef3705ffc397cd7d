// Stand-in for the Unity engine (UnityEngine): Resources loading from a folder on disk
// (Resources.Root), and the assets it yields: TextAsset, Sprite, Texture2D, TextureFormat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tga", ".psd", ".tif", ".tiff" };

		/// <summary>Folder that plays the part of the game's Resources folders.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Loads "path" (no extension, relative to Root): a text file as a TextAsset, an image as a Sprite or Texture2D.</summary>
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string baseName = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in SortedFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(file) != baseName) continue;
				Object asset = MakeAsset(file, type);
				if (asset != null) return asset;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>Every asset of type T directly in the folder, one per file, named after the file.</summary>
		public static T[] LoadAll<T>(string folder) where T : Object
		{
			var list = new List<T>();
			string dir = Path.Combine(Root, folder);
			if (Directory.Exists(dir))
			{
				foreach (string file in SortedFiles(dir))
				{
					T asset = MakeAsset(file, typeof(T)) as T;
					if (asset != null) list.Add(asset);
				}
			}
			return list.ToArray();
		}

		public static void UnloadUnusedAssets() { }

		static string[] SortedFiles(string dir)
		{
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		static Object MakeAsset(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			if (Array.IndexOf(textExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
			{
				byte[] data = File.ReadAllBytes(file);
				return new TextAsset(data) { name = name };
			}
			if (Array.IndexOf(imageExtensions, ext) >= 0)
			{
				if (type == typeof(Sprite))
				{
					Texture2D tex = LoadTexture(file, name);
					Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					s.name = name;
					return s;
				}
				if (type.IsAssignableFrom(typeof(Texture2D))) return LoadTexture(file, name);
			}
			return null;
		}

		static Texture2D LoadTexture(string file, string name)
		{
			var tex = new Texture2D(1, 1);
			tex.LoadImage(File.ReadAllBytes(file));
			tex.name = name;
			return tex;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }

		internal TextAsset(byte[] bytes) { data = bytes; }

		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB32 = 5,
		RGB24 = 3,
		RGBA32 = 4,
		DXT1 = 10,
		DXT5 = 12
	}

	/// <summary>A texture with a size; image data is kept but never decoded beyond its header.</summary>
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		internal byte[] encoded;

		Texture2D() : this(2, 2) { }   // for hosts that make blank assets by reflection

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes a PNG or JPEG: the texture gets the image's size. Other data fails
		/// (returns false) and leaves Unity's 8x8 "missing" texture.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data != null && ImageSize(data, out w, out h))
			{
				width = w;
				height = h;
				encoded = data;
				return true;
			}
			width = 8;
			height = 8;
			encoded = null;
			return false;
		}

		// Reads the pixel size from a PNG, JPEG or GIF header.
		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
			{
				w = d[6] | (d[7] << 8);
				h = d[8] | (d[9] << 8);
				return w > 0 && h > 0;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte marker = d[i + 1];
					if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
					int len = (d[i + 2] << 8) | d[i + 3];
					bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
					if (sof)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			var s = new Sprite();
			s.rect = rect;
			s.name = texture != null ? texture.name : "";
			return s;
		}
	}
}
