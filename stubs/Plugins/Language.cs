// Stands in for the localisation package's Language class: Get gives the text of a key from the table
// src/Resources/Language.txt (one KEY=Text a line), and the key itself when the table lacks it.
using UnityEngine;
using System.Collections.Generic;

public static class Language
{
	private static Dictionary<string, string> table;

	public static string Get(string key)
	{
		if (table == null)
		{
			table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Language") as TextAsset;
			if (asset != null)
			{
				foreach (string line in asset.text.Split('\n'))
				{
					int equals = line.IndexOf('=');
					if (equals > 0)
						table[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
		}
		string text;
		return table.TryGetValue(key, out text) ? text : key;
	}
}
