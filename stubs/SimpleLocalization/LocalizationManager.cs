// Stand-in for Simple Localization: texts by key and language, read from a CSV table.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Assets.SimpleLocalization
{
	public static class LocalizationManager
	{
		private static string m_CsvPath = "data/Localization.csv";
		private static string m_Language = "English";
		private static Dictionary<string, Dictionary<string, string>> m_Dictionary;

		public static string CsvPath
		{
			get { return m_CsvPath; }
			set { m_CsvPath = value; m_Dictionary = null; }
		}

		/// <summary>
		/// Read-only here, so Localize always uses English; Simple Localization lets the language
		/// be set.
		/// </summary>
		public static string Language
		{
			get { return m_Language; }
		}

		public static Dictionary<string, string> GetLanguage(string language)
		{
			Dictionary<string, string> texts;
			return Read().TryGetValue(language, out texts) ? texts : null;
		}

		public static string Localize(string localizationKey)
		{
			Dictionary<string, string> texts = GetLanguage(m_Language);
			string text;
			return texts != null && texts.TryGetValue(localizationKey, out text) ? text : localizationKey;
		}

		private static Dictionary<string, Dictionary<string, string>> Read()
		{
			if (m_Dictionary != null)
				return m_Dictionary;

			List<List<string>> rows = ParseCsv(File.ReadAllText(m_CsvPath));
			m_Dictionary = new Dictionary<string, Dictionary<string, string>>();
			List<string> header = rows.Count > 0 ? rows[0] : new List<string>();

			for (int column = 1; column < header.Count; ++column)
			{
				var texts = new Dictionary<string, string>();
				for (int row = 1; row < rows.Count; ++row)
				{
					List<string> fields = rows[row];
					if (fields[0].Length > 0)
						texts[fields[0]] = column < fields.Count ? fields[column] : string.Empty;
				}
				m_Dictionary[header[column]] = texts;
			}
			return m_Dictionary;
		}

		private static List<List<string>> ParseCsv(string csv)
		{
			var rows = new List<List<string>>();
			var fields = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;

			for (int i = 0; i < csv.Length; ++i)
			{
				char c = csv[i];
				if (quoted)
				{
					if (c != '"')
						field.Append(c);
					else if (i + 1 < csv.Length && csv[i + 1] == '"')
						field.Append(csv[++i]);
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else if (c == '\n')
				{
					fields.Add(field.ToString());
					field.Clear();
					rows.Add(fields);
					fields = new List<string>();
				}
				else if (c != '\r')
					field.Append(c);
			}
			if (field.Length > 0 || fields.Count > 0)
			{
				fields.Add(field.ToString());
				rows.Add(fields);
			}
			return rows;
		}
	}
}
