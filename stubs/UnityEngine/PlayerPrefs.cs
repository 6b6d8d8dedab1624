// Stand-in for Unity's PlayerPrefs: int, float and string values kept in a JSON file in
// Application.persistentDataPath, written on every set so a later run sees them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> _values = new Dictionary<string, string[]>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			_values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string[]>();
		}

		static void Set(string key, string type, string value)
		{
			_values[key] = new[] { type, value };
			// Unity defers the disk write to PlayerPrefs.Save or application quit rather than
			// writing on each set.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
		}

		static string Get(string key, string type)
		{
			string[] v;
			return _values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		/// <summary>For the host: the stored value as text, or null.</summary>
		public static string Describe(string key)
		{
			string[] v;
			return _values.TryGetValue(key, out v) ? v[1] : null;
		}

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
	}
}
