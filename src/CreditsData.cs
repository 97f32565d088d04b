/*
 * Builds the credits text as one rich-text string. CreditsData holds the sections, and
 * GetAllCredits appends each section's GetCredits output in a fixed order. Each section can sort
 * its entries by name into a new list, then writes one line per non-null entry. Localization
 * entries add an italic language name looked up through SimpleLocalization, and asset entries are
 * wrapped in line-height tags with an optional smaller italic link line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Assets.SimpleLocalization;

/// <summary> Asset with contents of the credits screen. </summary>
[CreateAssetMenu(fileName = "NewCreditsData", menuName = "GolfPeaks/New Credits Data", order = 3)]
public class CreditsData : ScriptableObject
{
	#region Fields

	public CreditsSection Developers;

	public CreditsSection Music;
	public CreditsSection Sound;

	public CreditsSection Tools;
	public LocalizationCreditsSection Localization;

	public CreditsSection Testers;
	public CreditsSection Special;

	public CreditsSection Cats;

	public AssetsCreditsSection Assets;

	public CreditsEntry Animals;
	public CreditsEntry AndYou;

	/// <summary>
	/// Rich-text italic tags shared by the section classes.
	/// </summary>
	public const string ITALICS_START = "<i>";
	public const string ITALICS_END = "</i>";
	#endregion

	#region Functions

	/// <summary>
	/// Sections are joined with no separators between them; each section's own text already ends
	/// every entry with a newline.
	/// </summary>
	public string GetAllCredits()
	{
		StringBuilder builder = new StringBuilder();

		builder.Append(Developers.GetCredits());

		builder.Append(Music.GetCredits());
		builder.Append(Sound.GetCredits());

		builder.Append(Tools.GetCredits());
		builder.Append(Localization.GetCredits());

		builder.Append(Testers.GetCredits());
		builder.Append(Special.GetCredits());

		builder.Append(Cats.GetCredits());

		builder.Append(Assets.GetCredits());

		return builder.ToString();
	}
	#endregion
}

#region Sections 

[Serializable]
public abstract class ACreditsSection
{
	#region Fields
	public string SectionKey;
	/// <summary>
	/// When true, GetCredits orders a copy by Name, leaving the serialized list order unchanged.
	/// </summary>
	public bool SortAlphabetically = false;
	#endregion

	#region Functions
	public abstract string GetCredits();

	#endregion
}

[Serializable]
public class CreditsSection : ACreditsSection
{
	#region Fields
	public List<CreditsEntry> Credits;
	#endregion

	#region Functions

	public override string GetCredits()
	{
		List<CreditsEntry> entries = Credits;

		if(SortAlphabetically == true)
		{
			// OrderBy is stable and builds a new list, so entries with equal names keep their
			// original order.
			entries = entries.OrderBy(x => x.Name).ToList();
		}

		StringBuilder builder = new StringBuilder();

		for(int i = 0; i < entries.Count; ++i)
		{
			CreditsEntry entry = entries[i];

			// Null slots in the serialized list are skipped rather than printed as blank lines.
			if(entry != null)
			{
				builder.AppendLine(entry.Name);
			}
		}

		return builder.ToString();
	}
	#endregion
}

[Serializable]
public class LocalizationCreditsSection : ACreditsSection
{
	#region Fields
	public List<LocalizationCreditsEntry> Credits;
	#endregion

	#region Functions
	/// <summary>
	/// Key looked up in a language's dictionary to get that language's display name.
	/// </summary>
	private const string LANGUAGE_NAME_KEY = "language_name_en";

	public override string GetCredits()
	{
		List<LocalizationCreditsEntry> entries = Credits;

		if (SortAlphabetically == true)
		{
			entries = entries.OrderBy(x => x.Name).ToList();
		}

		StringBuilder builder = new StringBuilder();

		for (int i = 0; i < entries.Count; ++i)
		{
			LocalizationCreditsEntry entry = entries[i];

			if (entry != null)
			{
				builder.Append(entry.Name);

				// Entries without a language key end with a plain newline.
				if(string.IsNullOrEmpty(entry.LanguageKey) == false)
				{
					//Get language name.
					string languageName = string.Empty;
					// If the language or its name key is missing, languageName ends up empty and
					// the line reads "Name - <i></i>".
					Dictionary<string, string> language = Assets.SimpleLocalization.LocalizationManager.GetLanguage(entry.LanguageKey);

					if(language != null)
					{
						language.TryGetValue(LANGUAGE_NAME_KEY, out languageName);
					}

					builder.AppendFormat(" - {0}{1}{2}\n", CreditsData.ITALICS_START, languageName, CreditsData.ITALICS_END);
				}
				else 
				{
					builder.AppendLine();
				}
			}
		}

		return builder.ToString();
	}
	#endregion
}

[Serializable]
public class AssetsCreditsSection : ACreditsSection
{
	#region Fields
	public List<AssetCreditsEntry> Credits;
	#endregion

	#region Functions
	private const string LINE_HEIGHT_START = "<line-height=50%>";
	private const string LINE_HEIGHT_END = "</line-height>";
	private const string SIZE_START = "<size=70%>";
	private const string SIZE_END = "</size>";

	public override string GetCredits()
	{
		List<AssetCreditsEntry> entries = Credits;

		if (SortAlphabetically == true)
		{
			entries = entries.OrderBy(x => x.Name).ToList();
		}

		StringBuilder builder = new StringBuilder();

		for (int i = 0; i < entries.Count; ++i)
		{
			AssetCreditsEntry entry = entries[i];

			if (entry != null)
			{
				// Output per entry: "<line-height=50%>Name", then, if a link exists,
				// "\n<size=70%>(<i>link</i> )</size>", closed by "</line-height>" and a newline.
				builder.Append(LINE_HEIGHT_START);
				builder.Append(entry.Name);

				if(string.IsNullOrEmpty(entry.AssetLink) == false)
				{
					builder.AppendFormat("\n{0}({1}{2}{3} ){4}", SIZE_START, CreditsData.ITALICS_START, entry.AssetLink, CreditsData.ITALICS_END, SIZE_END);
				}

				builder.AppendLine(LINE_HEIGHT_END);
			}
		}

		return builder.ToString();
	}
	#endregion
}

#endregion

#region Entries

[Serializable]
public class CreditsEntry
{
	public string Name;
}

[Serializable]
public class AssetCreditsEntry : CreditsEntry
{
	public string AssetLink;
}

[Serializable]
public class LocalizationCreditsEntry : CreditsEntry
{
	public string LanguageKey;
}

#endregion
