// Stand-in for Unity's PlayerPrefs: int and float values by key, kept in memory; Save() writes them
// to a plain-text file that the host picks, one entry a line, read back at the next start.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>Called by the host: keeps the file for Save() and reads what it holds.</summary>
		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static float GetFloat(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> entry in values)
				lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", entry.Key, entry.Value is int ? "int" : "float", entry.Value));
			File.WriteAllLines(path, lines);
		}
	}
}
