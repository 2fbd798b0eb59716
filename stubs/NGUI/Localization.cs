// Stand-in for NGUI's Localization: it loads Localization.csv (header KEY,English,French, one row a
// key) from beside the program, as NGUI loads its Resources file, and Get returns a key's text in
// the current language, or the key itself where there is none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public static class Localization
{
	private static List<string[]> _rows;

	public static string language { get; set; } = "English";

	public static string Get(string key)
	{
		_rows ??= load(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
		int column = _rows.Count > 0 ? Array.IndexOf(_rows[0], language) : -1;
		string[] row = _rows.Skip(1).FirstOrDefault(r => r[0] == key);
		return column > 0 && row != null && column < row.Length ? row[column] : key;
	}

	/// <summary>
	/// Comma-separated fields; a quoted field may hold commas, and "" stands for a quote.
	/// </summary>
	private static List<string[]> load(string path)
	{
		List<string[]> rows = new List<string[]>();
		if (!File.Exists(path))
		{
			return rows;
		}
		foreach (string line in File.ReadAllLines(path).Where(l => l.Length > 0))
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = !quoted;
				}
				else if (c == ',' && !quoted)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
				{
					field.Append(c);
				}
			}
			fields.Add(field.ToString());
			rows.Add(fields.ToArray());
		}
		return rows;
	}
}
