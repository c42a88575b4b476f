using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a table from Resources: the first line names the columns, each other line is a row.
/// Numbers are read in the invariant culture, so tables load the same on every machine.
/// </summary>
public static class CSVReader
{
	public static List<Dictionary<string, object>> Read(string file)
	{
		var list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load<TextAsset>(file);
		string[] lines = data.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');

		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0)
				continue;

			string[] values = lines[i].Split(',');
			var entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++)
			{
				string value = values[j].Trim();
				int n;
				float f;
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					entry[header[j].Trim()] = n;
				else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					entry[header[j].Trim()] = f;
				else
					entry[header[j].Trim()] = value;
			}
			list.Add(entry);
		}
		return list;
	}
}
