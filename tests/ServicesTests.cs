// Google Play and Facebook, through their stand-ins, as PlayManager and FaceBookManager use them.
using System;
using UnityEngine;
using Xunit;
using static Play;

public class ServicesTests
{
	[Fact]
	public void SignInTurnsTheLabelsOnlineClosesThePromptAndTheNextStartSignsInByItself()
	{
		// Each scene below runs 3.5 seconds after it starts or replays, before any button is
		// pressed.
		Scene scene = start();
		scene.run(3.5f);
		Assert.True(scene.press("forceConnectGooglePlay"));
		scene.run(0.5f);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Equal(Environment.UserName, text("userLblUI"));
		Assert.True(find("statutOnlineLblUI").activeSelf);
		Assert.False(find("statutOfflineLblUI").activeSelf);
		Assert.True(MenuManager.isClosed(scene.menuManager.beginConnectUI));
		// The saved flag outlives the scene. Building a new Scene resets the connection to
		// disconnected, and the flag alone makes the next start sign in without the button.
		Assert.Equal(1, PlayerPrefs.GetInt(KeyPref.GoogleConnected));

		scene = new Scene();
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		scene.run(3.5f);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.True(MenuManager.isClosed(scene.menuManager.beginConnectUI));
	}

	[Fact]
	public void AFailingSignInShowsItsMessageInTheErrorPopup()
	{
		Scene scene = start();
		// The result code is set after start but before the press, so this sign-in attempt is the
		// one that fails with SERVICE_MISSING.
		Environment.SetEnvironmentVariable("GOOGLE_PLAY_RESULT", "SERVICE_MISSING");
		scene.run(3.5f);
		scene.press("forceConnectGooglePlay");
		scene.run(0.5f);
		Assert.True(MenuManager.isOpen(scene.menuManager.connectionErrorUI));
		// The popup text is "Error : ", then the result code, then its explanation.
		Assert.Equal("Error : SERVICE_MISSING Google Play services are missing. Please update Google Play services.", text("connectionErrorLbl"));
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		Assert.True(scene.press("connectionError_close"));
	}

	[Fact]
	public void ASubmittedScoreIsTheBestThatTheNextGameMustBeatForTheNewScorePopup()
	{
		Scene scene = menu(true);
		game(scene);
		solve(scene);
		solve(scene);
		giveUp(scene);
		// Two solved puzzles submit 160, which is 80 apiece. This first submitted score leaves the
		// new-score popup closed.
		Assert.Equal(160, GooglePlayManager.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID_JCC_EASY").GetCurrentPlayerScore(GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL).score);
		Assert.True(MenuManager.isClosed(scene.menuManager.newScoreUI));

		scene.press("replay");
		scene.run(3.5f);
		solve(scene);
		solve(scene);
		solve(scene);
		giveUp(scene);
		// Three solves give 240, which beats the stored 160, so the popup opens this time.
		Assert.True(MenuManager.isOpen(scene.menuManager.newScoreUI));
		// The score widget stays hidden while the popup is open.
		Assert.False(find("_scoreWidgetGUI").activeInHierarchy);
		Assert.True(scene.press("newScore_close"));
		scene.run(1.5f);
		Assert.Contains("YOUR_LEADERBOARD_ID_JCC_EASY: best 240", output(() => scene.press("showCurLeaderBoards")));
	}

	[Fact]
	public void ShowAchievementsWhileSignedOutSignsInFirst()
	{
		Scene scene = menu();
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		// Pressing while disconnected signs in first and then lists the achievements, so the state
		// is connected afterwards.
		Assert.Contains("achievements unlocked: none", output(() => scene.press("showAchievements")));
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}

	[Fact]
	public void FacebookLogsInAndOutByOneButtonAndPosts()
	{
		Scene scene = menu();
		Assert.Equal("user Login -> fail", text("statutLbl"));
		scene.press("parameters_open");
		scene.run(0.5f);
		// The same button toggles. The first press shows "Log in..." and finishes after a short
		// run, and the second press logs out at once.
		scene.press("loginEvent");
		Assert.Equal("Log in...", text("statutLbl"));
		scene.run(0.1f);
		Assert.Equal("user Login -> true", text("statutLbl"));
		scene.press("loginEvent");
		Assert.Equal("Logged out", text("statutLbl"));
		Assert.False(SPFacebook.instance.IsLoggedIn);
		scene.press("parameters_close");
		scene.run(0.5f);

		game(scene);
		giveUp(scene);
		// A game must end before posting. The status label changes as soon as the post is pressed.
		Assert.Contains("[Facebook] posted: https://example.com/myapp/?storyID=thelarch | The Larch", output(() => scene.press("postScoreEvent")));
		Assert.Equal("Positng..", text("statutLbl"));
	}
}
