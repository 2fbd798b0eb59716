// The game's texts in English and French, and the language choice kept across starts.
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

public class LanguageTests
{
	private static T withCulture<T>(string culture, System.Func<T> run)
	{
		// This sets the culture that the stubbed Application.systemLanguage reads and restores it
		// in finally, even when run throws, so later tests, which run one at a time, see the old
		// one.
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		try
		{
			return run();
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void ChangeLanguageTurnsTheTextsToTheOtherLanguageAndSavesIt()
	{
		// The menu is built under en-US, so with nothing saved the game starts in English before
		// the switch.
		Scene scene = withCulture("en-US", () => menu());
		scene.press("parameters_open");
		scene.run(0.5f);
		Assert.True(scene.press("changeLanguage"));
		Assert.Equal("French", PlayerPrefs.GetString(KeyPref.Language));
		scene.press("parameters_close");
		scene.run(0.5f);

		game(scene);
		Assert.Equal("Touchez la seule case vide qu'aucune pièce noire n'attaque.", text("_advicesUI"));
		Assert.Equal("Difficulté : facile", text("_difficultyUI"));
		giveUp(scene);
		Assert.Equal("Plateau : 1/1", text("_boardGUI"));
		Assert.Equal("Score : 0", text("_scoreSubmitGUI"));
		Assert.StartsWith("Temps : ", text("_timeGUI"));
		Assert.Equal("Erreurs : 0", text("_errorGUI"));
	}

	[Fact]
	public void ASavedChoiceWinsOverTheSystemLanguage()
	{
		// The prefs text is one key=value line; under fr-FR the system alone would choose French,
		// so English here shows that the saved choice wins.
		withCulture("fr-FR", () => start(KeyPref.Language + "=English"));
		Assert.Equal("English", Localization.language);
		Assert.Equal("Well done!", Localization.Get("Nice"));
	}

	/// <summary>
	/// The stub looks only at the two-letter language code: fr-CA counts as French, and any other
	/// code, such as de-DE, as English.
	/// </summary>
	[Theory]
	[InlineData("fr-FR", "French")]
	[InlineData("fr-CA", "French")]
	[InlineData("en-GB", "English")]
	[InlineData("de-DE", "English")]
	public void WithNothingSavedTheSystemLanguageChooses(string culture, string language)
	{
		withCulture(culture, () => start());
		Assert.Equal(language, Localization.language);
	}
}
