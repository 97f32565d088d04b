/*
 * Tests the credits scene reached from the menu and the text each credits section builds. The
 * scene test reads the screen text, then uses ScrollBy to compare how far the Content rect moves
 * while waiting, scrolling and pushing the stick, and leaves with Escape. The section tests build
 * their entries in code, each list holding a null, and compare GetCredits with exact strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : GameTest
{
	/// <summary>
	/// Entries are separated by the platform newline, while a language or a link inside one entry
	/// uses a literal \n, so expected strings mix both.
	/// </summary>
	private static readonly string n = Environment.NewLine;

	private static float ScrollBy(string line)
	{
		float y = Find<RectTransform>("Content").localPosition.y;
		GameHost.Run(line);
		return Find<RectTransform>("Content").localPosition.y - y;
	}

	[Fact]
	public void CreditsOpenScrollAndGoBackToTheMenu()
	{
		Boot();
		Assert.Contains("[scene] credits", Run("click Credits"));
		string screen = Show();
		Assert.Contains("buttons: Finale CreditsBackButton", screen);
		Assert.Contains("texts: Ada Marsh / Tomás Reyes | Music | Lena Brook |", screen);
		Assert.Contains("| Localization | Ada Marsh - <i>English</i> / Tomás Reyes - <i>Spanish</i> | Testers | Bruno Diaz / Mia Chen / Zoe Park |", screen);
		Assert.Contains("| Assets | <line-height=50%>Soft Clouds Pack / <size=70%>(<i>https://example.com/soft-clouds</i> )</size></line-height> / <line-height=50%>Round Font</line-height> | No animals were harmed | And you! | Finale" + n, screen);

		float idle = ScrollBy("wait 1");
		Assert.True(idle > 0f);
		// Three scroll -1 steps must move the content more than one and a half times as far as
		// three zero waits.
		Assert.True(ScrollBy("scroll -1; scroll -1; scroll -1") > ScrollBy("wait 0; wait 0; wait 0") * 1.5f);
		// Six scroll 1 steps reverse the motion into a net fall.
		Assert.True(ScrollBy("scroll 1; scroll 1; scroll 1; scroll 1; scroll 1; scroll 1") < 0f);
		// One stick line must beat ten times the one-second idle move, NE upwards and SE
		// downwards.
		Assert.True(ScrollBy("stick NE") > idle * 10f);
		Assert.True(ScrollBy("stick SE") < -idle * 10f);

		Assert.Contains("[scene] menu", Run("stick NONE; key Escape"));
		Assert.Contains("LevelSelectPanel", Show());
		Assert.Equal(CreditsUIManager.TRANSITION_COLOR, Find<Image>("Circle").color);
	}

	[Fact]
	public void SectionSkipsNullEntriesAndSortsWhenAsked()
	{
		var section = new CreditsSection { Credits = new List<CreditsEntry> { new CreditsEntry { Name = "Zoe" }, null, new CreditsEntry { Name = "Bruno" } } };
		Assert.Equal("Zoe" + n + "Bruno" + n, section.GetCredits());

		section.Credits.RemoveAt(1);
		section.SortAlphabetically = true;
		// With sorting on, entries come out alphabetically rather than in the order added.
		Assert.Equal("Bruno" + n + "Zoe" + n, section.GetCredits());
	}

	[Fact]
	public void LocalizationSectionNamesEachLanguageFromTheTable()
	{
		Boot();
		var section = new LocalizationCreditsSection { Credits = new List<LocalizationCreditsEntry> {
			new LocalizationCreditsEntry { Name = "Tomás", LanguageKey = "Spanish" }, null,
			new LocalizationCreditsEntry { Name = "Ada" },
			new LocalizationCreditsEntry { Name = "Kim", LanguageKey = "Klingon" } } };
		// An entry without a key gets no suffix, and a key missing from the table gives empty
		// italics; entries with a language end in \n, not the platform newline.
		Assert.Equal("Tomás - <i>Spanish</i>\nAda" + n + "Kim - <i></i>\n", section.GetCredits());
	}

	[Fact]
	public void AssetSectionShowsTheLinkOnlyWhenGiven()
	{
		var section = new AssetsCreditsSection { Credits = new List<AssetCreditsEntry> {
			new AssetCreditsEntry { Name = "Clouds", AssetLink = "https://a.b" }, null, new AssetCreditsEntry { Name = "Font" } } };
		Assert.Equal("<line-height=50%>Clouds\n<size=70%>(<i>https://a.b</i> )</size></line-height>" + n + "<line-height=50%>Font</line-height>" + n, section.GetCredits());
	}
}
