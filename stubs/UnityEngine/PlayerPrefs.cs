// Stand-in for the engine's (UnityEngine's) PlayerPrefs: kept in a small text file, one
// "key<TAB>type<TAB>value" a line, so a second run remembers them.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		// The file the host names; set it before the first read.
		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3) values[parts[0]] = parts[1] + parts[2];
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0;
		}
		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : "";
		}
		public static void SetInt(string key, int value) { Values[key] = "i" + value; Save(); }
		public static void SetString(string key, string value) { Values[key] = "s" + value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value[0] + "\t" + pair.Value.Substring(1));
			File.WriteAllLines(file, lines);
		}
	}
}
