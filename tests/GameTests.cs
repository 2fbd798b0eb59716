// Each job of the game, played through the host's scene and loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
	[Fact]
	public void StartClosesTheSplashThenOpensTheConnectPromptOnAFirstStart()
	{
		Scene scene = start();
		// At 2.9 s the splash must still be up and the connect prompt shut; 0.7 s more, 3.6 s in
		// all, must have swapped them, so the change is expected between the two.
		scene.run(2.9f);
		Assert.True(MenuManager.isOpen((UIWidget)find("splash").GetComponent("UIWidget")));
		Assert.True(MenuManager.isClosed(scene.menuManager.beginConnectUI));
		scene.run(0.7f);
		Assert.True(MenuManager.isClosed((UIWidget)find("splash").GetComponent("UIWidget")));
		Assert.True(MenuManager.isOpen(scene.menuManager.beginConnectUI));
	}

	[Fact]
	public void APopupOpensAndBackClosesIt()
	{
		Scene scene = menu();
		Assert.True(scene.press("parameters_open"));
		scene.run(0.5f);
		Assert.True(scene.menuManager.isParameters_open());
		Assert.False(scene.press("fillOne_open"));
		// The stubbed Input turns this into Escape for exactly the next stepped frame.
		Input.back();
		scene.run(0.5f);
		Assert.True(MenuManager.isClosed(scene.menuManager.parametersUI));
		Assert.True(scene.press("fillOne_open"));
	}

	[Fact]
	public void FillOneFreeSquareScoresAndAnAttackedOneShowsItsAttackersAndCosts()
	{
		Scene scene = menu();
		game(scene);
		Assert.Equal("Board : 1", text("_boardNumUI"));
		solve(scene);
		Assert.Equal(80, scene.board.score.getScore());
		Assert.Equal("Board : 2", text("_boardNumUI"));

		// This is the first attacked empty cell in index order; emptyCell throws if the generated
		// board has none.
		IntVector2 attacked = emptyCell(scene, true);
		tap(scene, attacked);
		List<Help> highlights = Play.helps(scene);
		// Highlights share the board's 64-cell index, so getArrayCoord maps a cell to its entry in
		// every list here.
		Assert.Equal(HelpType.error, highlights[BoardUtils.getArrayCoord(attacked)].type);
		Assert.All(ennemies(scene)[BoardUtils.getArrayCoord(attacked)].piecePosList, p => Assert.Equal(HelpType.cur_ennemy, highlights[BoardUtils.getArrayCoord(p)].type));
		// 80 for the solved board less 15 for this first error.
		Assert.Equal(65, scene.board.score.getScore());
		Assert.Equal("That square is attacked!", text("_advicesUI"));
		scene.run(1.1f);
		tap(scene, attacked);
		// The second error on a board costs 15 more.
		Assert.Equal(35, scene.board.score.getScore());
	}

	/// <summary>
	/// A white rook on a1 with black knights on a5, e5 and c3.
	/// </summary>
	private static void setEatBoard(Scene scene)
	{
		List<PieceInfos> board = pieces(scene);
		// Pieces are emptied in place, so the board keeps the same PieceInfos objects in its list.
		board.ForEach(p => p.type = PieceType.empty);
		board[BoardUtils.getArrayCoord2(0, 0)].set(new PieceInfos(PieceType.rook, PieceColor.white));
		foreach ((int x, int y) in new[] { (0, 4), (4, 4), (2, 2) })
		{
			board[BoardUtils.getArrayCoord2(x, y)].set(new PieceInfos(PieceType.knight, PieceColor.black));
		}
		// The position was edited straight in the board's list, so the black attack map is rebuilt
		// from it here.
		EnnemyGenerator.recompute(ennemies(scene), board, PieceColor.black);
		// Selecting the rook on (0,0) and computing its moves goes through private members; if
		// either is renamed, the lookup gives null and the call throws.
		typeof(Board).GetField("_curSelection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(scene.board, new IntVector2(0, 0));
		typeof(Board).GetMethod("computeMoves", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(scene.board, null);
		scene.run(0.1f);
	}

	[Fact]
	public void EatCapturesScoreAttackedSquaresAreRefusedAndTheLastCaptureWins()
	{
		Scene scene = menu();
		game(scene, "eat");
		setEatBoard(scene);

		// (5,5) is on neither the file nor the rank of the rook on (0,0).
		tap(scene, new IntVector2(5, 5));
		Assert.Equal("Your piece can't reach that square.", text("_advicesUI"));

		// The stub's AudioSource.Play writes "sound: " and its object's name, so this checks that
		// a source on an object named eat played during the capture.
		Assert.Contains("sound: eat", output(() => tap(scene, new IntVector2(0, 4))));
		Assert.Equal(20, scene.board.score.getScore());
		Assert.Equal(PieceColor.white, pieces(scene)[BoardUtils.getArrayCoord2(0, 4)].color);

		// (1,4) is a knight's jump from the black knight on (2,2), so the landing is refused, the
		// rook stays on (0,4), and 20 − 15 leaves 5.
		tap(scene, new IntVector2(1, 4));
		Assert.Equal(5, scene.board.score.getScore());
		Assert.Equal(HelpType.error, helps(scene)[BoardUtils.getArrayCoord2(1, 4)].type);
		Assert.Equal(PieceType.empty, pieces(scene)[BoardUtils.getArrayCoord2(1, 4)].type);
		Assert.Equal("You can't land on an attacked square!", text("_advicesUI"));
		scene.run(1.1f);

		tap(scene, new IntVector2(4, 4));
		// From (4,4) the knight on (2,2) is on no line, so the rook first moves to the free,
		// unattacked (4,2), scoring nothing, then takes along rank 2.
		tap(scene, new IntVector2(4, 2));
		tap(scene, new IntVector2(2, 2));
		// 5 left after the refused landing, 20 for each of the two knights, and 75 for the cleared
		// Eat easy board.
		Assert.Equal(5 + 20 + 20 + 75, scene.board.score.getScore());
		Assert.Equal("Well done!", text("_advicesUI"));
		scene.run(1.2f);
		Assert.Equal("Board : 2", text("_boardNumUI"));
		Assert.Equal(1, BoardUtils.getNbPiece(pieces(scene), PieceColor.white));
	}

	[Fact]
	public void TimeOverEndsOnTheScoreScreen()
	{
		Scene scene = menu();
		game(scene);
		solve(scene);
		// This is far past the 40 s that FillOne on easy allows.
		scene.run(40.5f);
		Assert.True(scene.menuManager.isTimeOver_open());
		scene.run(4f);
		Assert.True(find("_scoreWidgetGUI").activeInHierarchy);
		Assert.Equal("80", text("_scoreGUI"));
		Assert.Equal("Board : 2/2", text("_boardGUI"));
		// The last board, shown first, was never solved.
		Assert.True(find("valNoIcon").activeInHierarchy);
		// The second that shows a solved board counts for neither board: of the 40 s, the first
		// took 0.3 s and the second the rest.
		Assert.Equal("Time : 39.7s", text("_timeGUI"));
		Assert.True(scene.press("leftArrow"));
		Assert.Equal("Time : 0.3s", text("_timeGUI"));
	}

	private static Scene scoreScreenAfterTwoBoards()
	{
		Scene scene = menu();
		game(scene);
		solve(scene);
		solve(scene);
		giveUp(scene);
		return scene;
	}

	[Fact]
	public void GiveUpGoesToTheScoreScreenWhoseArrowsBrowseTheBoards()
	{
		Scene scene = scoreScreenAfterTwoBoards();
		Assert.True(find("_scoreWidgetGUI").activeInHierarchy);
		Assert.True(MenuManager.isClosed(scene.menuManager._giveUpGUI));
		Assert.Equal("Board : 3/3", text("_boardGUI"));
		// The screen opens on the last board, so there is nothing to its right and the press is
		// refused.
		Assert.False(scene.press("rightArrow"));

		Assert.True(scene.press("leftArrow"));
		Assert.Equal("Board : 2/3", text("_boardGUI"));
		// Points are the board's own, not the running total: 80 for one FillOne easy board.
		Assert.Equal("Points : 80", text("_pointsGUI"));
		Assert.True(find("valYesIcon").activeInHierarchy);
		Assert.True(scene.press("leftArrow"));
		Assert.Equal("Board : 1/3", text("_boardGUI"));
		Assert.False(scene.press("leftArrow"));
		Assert.True(scene.press("rightArrow"));
		Assert.Equal("Board : 2/3", text("_boardGUI"));
	}

	[Fact]
	public void ReplayStartsNewBoardsAndReplaySameLevelsTheSameOnes()
	{
		Scene scene = scoreScreenAfterTwoBoards();
		scene.press("leftArrow");
		scene.press("leftArrow");
		// The pieces are kept as type/colour strings so that the later check compares the position
		// by value rather than by PieceInfos objects.
		string[] first = pieces(scene).Select(p => p.type + "/" + p.color).ToArray();

		Assert.True(scene.press("sameLevelWarn_open"));
		scene.run(0.5f);
		Assert.True(scene.press("replaySameLevels"));
		scene.run(3.5f);
		Assert.Equal(0, scene.board.score.getScore());
		Assert.Equal("Board : 1", text("_boardNumUI"));
		Assert.Equal(first, pieces(scene).Select(p => p.type + "/" + p.color).ToArray());

		solve(scene);
		giveUp(scene);
		Assert.True(find("_prevScoreGUI").activeInHierarchy);
		// 160 is the first game's two solved FillOne easy boards at 80 each.
		Assert.Equal("Score : 160", text("_prevScoreGUI"));

		Assert.True(scene.press("replay"));
		scene.run(3.5f);
		Assert.Equal("Board : 1", text("_boardNumUI"));
		Assert.False(find("_scoreWidgetGUI").activeInHierarchy);
	}

	[Fact]
	public void AGameWhoseClockFellBehindTheWallClockEndsOnTheCheaterPopup()
	{
		Scene scene = menu(true);
		game(scene);
		solve(scene);
		solve(scene);
		giveUp(scene);
		scene.press("replay");
		scene.run(3.5f);
		solve(scene);
		solve(scene);
		solve(scene);
		// Twenty seconds of game in no time, as when the app was kept in the background.
		scene.run(20f);
		giveUp(scene);
		// The cheater popup comes in place of the new-score popup, and the score screen waits
		// until it is closed.
		Assert.True(MenuManager.isOpen(scene.menuManager.cheaterUI));
		Assert.True(MenuManager.isClosed(scene.menuManager.newScoreUI));
		Assert.False(find("_scoreWidgetGUI").activeInHierarchy);
		Assert.True(scene.press("cheater_close"));
		scene.run(1.5f);
		Assert.True(find("_scoreWidgetGUI").activeInHierarchy);
	}

	[Fact]
	public void QuitStopsTheGame()
	{
		Scene scene = menu();
		Assert.True(scene.press("quit"));
		Assert.True(find("closeUI").activeInHierarchy);
		scene.run(0.2f);
		// The stub's Application.Quit only raises this flag and stops nothing, so the test reads
		// the flag after the steps.
		Assert.True(PlayerLoop.quit);
	}
}
