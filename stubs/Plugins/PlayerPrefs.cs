// Stands in for PreviewLabs' PlayerPrefs, a file-backed key store: ints, bools and strings kept apart
// in memory, read once from PlayerPrefs.txt under Application.persistentDataPath and written back there
// by Flush. A missing key reads 0, false or "".
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		private static string loadedPath;

		// One line a key: type letter, key and value, each part escaped so that no separator is left
		// in it.
		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		// Read once per save folder: a test that points persistentDataPath at a folder of its own
		// starts from what that folder holds.
		private static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || path != loadedPath)
				{
					values = new Dictionary<string, object>();
					loadedPath = path;
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] parts = line.Split(':');
							if (parts.Length != 3)
								continue;
							string key = System.Uri.UnescapeDataString(parts[1]);
							string value = System.Uri.UnescapeDataString(parts[2]);
							if (parts[0] == "i")
								values[key] = int.Parse(value);
							else if (parts[0] == "b")
								values[key] = bool.Parse(value);
							else
								values[key] = value;
						}
					}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetBool(string key, bool value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static bool GetBool(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is bool ? (bool)value : false;
		}

		public static string GetString(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is bool ? "b" : "s";
				lines.Add(type + ":" + System.Uri.EscapeDataString(pair.Key) + ":" + System.Uri.EscapeDataString(System.Convert.ToString(pair.Value)));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines.ToArray());
		}
	}
}
