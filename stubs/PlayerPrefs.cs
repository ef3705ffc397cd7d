// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file between runs
// (PlayerPrefs.FilePath; default from env UNITY_PLAYERPREFS, else playerprefs.json in the working directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly object sync = new object();
		static string filePath = DefaultPath();
		static Dictionary<string, JsonElement> values;   // null until loaded

		static string DefaultPath()
		{
			string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : env;
		}

		/// <summary>The file the preferences live in; setting it drops what was loaded, so the
		/// next access reads the new file.</summary>
		public static string FilePath
		{
			get { lock (sync) return filePath; }
			set { lock (sync) { filePath = value; values = null; } }
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, JsonElement>();
					try
					{
						string json = File.Exists(filePath) ? File.ReadAllText(filePath) : "";
						if (json.Trim().Length > 0)
						{
							var read = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
							if (read != null) values = read;
						}
					}
					catch (Exception e)
					{
						Console.Error.WriteLine("[PlayerPrefs] cannot read " + filePath + ": " + e.Message);
					}
				}
				return values;
			}
		}

		static void Put(string key, JsonElement value)
		{
			lock (sync)
			{
				Values[key] = value;
				// Each Set call writes the whole file straight away. Unity keeps changes in memory
				// until PlayerPrefs.Save is called or the application quits.
				Write();
			}
		}

		static void Write()
		{
			try
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				string tmp = filePath + ".tmp";
				File.WriteAllText(tmp, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
				File.Move(tmp, filePath, true);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("[PlayerPrefs] cannot write " + filePath + ": " + e.Message);
			}
		}

		static bool TryGet(string key, JsonValueKind kind, out JsonElement value)
		{
			lock (sync)
			{
				if (Values.TryGetValue(key, out value) && value.ValueKind == kind) return true;
				return false;
			}
		}

		public static void SetInt(string key, int value) { Put(key, JsonSerializer.SerializeToElement(value)); }
		public static void SetString(string key, string value) { Put(key, JsonSerializer.SerializeToElement(value ?? "")); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			int i;
			if (TryGet(key, JsonValueKind.Number, out e) && e.TryGetInt32(out i)) return i;
			return defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			if (TryGet(key, JsonValueKind.String, out e)) return e.GetString();
			return defaultValue;
		}
	}
}
