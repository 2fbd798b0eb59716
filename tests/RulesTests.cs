// The rules that the game rests on, through src/'s own classes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RulesTests
{
	/// <summary>
	/// True when any listed cell has these coordinates; order and repeats don't matter.
	/// </summary>
	private static bool has(List<IntVector2> cells, int x, int y) => cells.Any(c => c.x == x && c.y == y);

	[Fact]
	public void RookRayStopsAtTheFirstPieceAndTakesOnlyTheOtherColour()
	{
		List<PieceInfos> board = emptyBoard();
		put(board, 3, 3, PieceType.rook, PieceColor.white);
		put(board, 3, 5, PieceType.knight, PieceColor.black);
		put(board, 6, 3, PieceType.pawn, PieceColor.white);

		// For white's moves the ray stops on the first piece and takes it only if it is black, so
		// (3,5) is in, while the white (6,3) and everything past either piece are out.
		List<IntVector2> eats = EnnemyGet.getEats(new IntVector2(3, 3), PieceType.rook, board, PieceColor.white);
		Assert.True(has(eats, 3, 4) && has(eats, 3, 5) && has(eats, 5, 3) && has(eats, 0, 3) && has(eats, 3, 0));
		Assert.False(has(eats, 3, 6) || has(eats, 6, 3) || has(eats, 7, 3));

		// The covered squares instead include the blocking piece whatever its colour, (6,3) here,
		// yet still nothing beyond it.
		List<IntVector2> covered = EnnemyGet.getEnnemy(new IntVector2(3, 3), PieceType.rook, board, PieceColor.white);
		Assert.True(has(covered, 6, 3));
		Assert.False(has(covered, 7, 3) || has(covered, 3, 6));
	}

	[Fact]
	public void KnightAndKingJumpsStayOnTheBoard()
	{
		List<PieceInfos> board = emptyBoard();
		// From the corner only two of a knight's eight jumps, and three of a king's eight steps,
		// stay on the board.
		List<IntVector2> knight = EnnemyGet.getEats(new IntVector2(0, 0), PieceType.knight, board, PieceColor.white);
		Assert.Equal(2, knight.Count);
		Assert.True(has(knight, 1, 2) && has(knight, 2, 1));

		List<IntVector2> king = EnnemyGet.getEats(new IntVector2(7, 7), PieceType.king, board, PieceColor.white);
		Assert.Equal(3, king.Count);
		Assert.True(has(king, 6, 7) && has(king, 7, 6) && has(king, 6, 6));
	}

	[Fact]
	public void AttackedCellsKnowTheirAttackersAndTheErrorShowsThePaths()
	{
		List<PieceInfos> board = emptyBoard();
		List<EnnemyInfos> attacks = noAttacks();
		put(board, 0, 0, PieceType.rook, PieceColor.black);
		put(board, 3, 4, PieceType.bishop, PieceColor.black);
		put(board, 5, 0, PieceType.knight, PieceColor.black);
		EnnemyGenerator.recompute(attacks, board, PieceColor.black);

		EnnemyInfos corner = attacks[BoardUtils.getArrayCoord2(0, 7)];
		Assert.True(corner.enabled);
		// The corner is reached along file 0 from the rook and through (2,5) and (1,6) from the
		// bishop; OrderBy sorts the tuples by x, then y, so the order of the attackers doesn't
		// matter.
		Assert.Equal(new[] { (0, 0), (3, 4) }, corner.piecePosList.Select(p => (p.x, p.y)).OrderBy(p => p));
		// The rook's ray along row 0 ends on the knight.
		Assert.True(attacks[BoardUtils.getArrayCoord2(5, 0)].enabled);
		// (6,0) lies past the knight, and (5,5) is on no line of the three pieces.
		Assert.False(attacks[BoardUtils.getArrayCoord2(6, 0)].enabled);
		Assert.False(attacks[BoardUtils.getArrayCoord2(5, 5)].enabled);

		// These GameObjects are made outside a scene load, so in the stubs they stay out of the
		// loop and Help's Awake doesn't run.
		List<Help> helps = Enumerable.Range(0, 64).Select(i => new GameObject("help").AddComponent<Help>()).ToList();
		EnnemyGenerator.showError(new IntVector2(0, 7), attacks, board, helps);
		HelpType at(int x, int y) => helps[BoardUtils.getArrayCoord2(x, y)].type;
		// The tapped cell gets the error, its two attackers get cur_ennemy, and the squares
		// between them get HelpType.ennemy; the knight on (5,0), which doesn't attack (0,7), and
		// the unrelated (1,1) stay empty.
		Assert.Equal(HelpType.error, at(0, 7));
		Assert.Equal(HelpType.cur_ennemy, at(0, 0));
		Assert.Equal(HelpType.cur_ennemy, at(3, 4));
		Assert.All(new[] { at(0, 1), at(0, 6), at(1, 6), at(2, 5) }, t => Assert.Equal(HelpType.ennemy, t));
		Assert.Equal(HelpType.empty, at(5, 0));
		Assert.Equal(HelpType.empty, at(1, 1));
	}

	[Fact]
	public void RandomFreeCellIsEmptyAndUnattackedOrMinusOne()
	{
		List<PieceInfos> board = emptyBoard();
		List<EnnemyInfos> attacks = noAttacks();
		put(board, 3, 3, PieceType.queen, PieceColor.black);
		EnnemyGenerator.recompute(attacks, board, PieceColor.black);
		// The cell is drawn at random, so fifty draws test the rule rather than one.
		for (int i = 0; i < 50; i++)
		{
			int cell = BoardUtils.getRandomFreeCell(attacks, board);
			Assert.True(cell >= 0 && board[cell].type == PieceType.empty && !attacks[cell].enabled);
		}

		// With every cell marked attacked, no cell qualifies and -1 comes back.
		attacks.ForEach(a => a.enabled = true);
		Assert.Equal(-1, BoardUtils.getRandomFreeCell(attacks, board));
	}

	[Theory]
	[InlineData(7, 5)]
	[InlineData(4, 5)]
	[InlineData(1, 5)]
	public void FillOneBoardsHaveABlackKingAndAFreeCell(int toRemove, int mustLeft)
	{
		// Generation is random, so each parameter set is tried twenty times; every board must hold
		// exactly one king, only black pieces and at least one free cell.
		for (int i = 0; i < 20; i++)
		{
			List<PieceInfos> board = emptyBoard();
			List<EnnemyInfos> attacks = noAttacks();
			GenFillOne.generate(attacks, board, toRemove, mustLeft);
			Assert.Single(board, p => p.type == PieceType.king);
			Assert.All(board.Where(p => p.type != PieceType.empty), p => Assert.Equal(PieceColor.black, p.color));
			Assert.True(BoardUtils.getRemainCells(attacks, board) >= 1);
		}
	}

	[Theory]
	[InlineData(Difficulty.easy, 4)]
	[InlineData(Difficulty.medium, 6)]
	[InlineData(Difficulty.advanced, 9)]
	public void EatBoardsHaveOneWhitePieceEnoughBlackOnesAndAFirstMove(Difficulty difficulty, int minBlack)
	{
		for (int n = 1; n <= 5; n++)
		{
			List<PieceInfos> board = emptyBoard();
			List<EnnemyInfos> attacks = noAttacks();
			IntVector2 white = GenEat.generate(attacks, board, difficulty, n);
			Assert.Equal(1, BoardUtils.getNbPiece(board, PieceColor.white));
			Assert.True(BoardUtils.getNbPiece(board, PieceColor.black) >= minBlack);
			PieceInfos piece = BoardUtils.getPieceInfos(white, board);
			Assert.Equal(PieceColor.white, piece.color);
			List<IntVector2> moves = EnnemyGet.getEats(white, piece.type, board, PieceColor.white);
			// At least one of the white piece's moves must land on an unattacked square, so the
			// player has a first move that isn't refused.
			Assert.Contains(moves, m => !EnnemyGenerator.isEnnemy(m, attacks));
		}
	}

	[Fact]
	public void ScoreCountsPerModeAndDifficultyWithPenaltiesAndTrophies()
	{
		Score score = start().board.score;
		// This resets the score, applies one scoring call and returns the result, so each entry
		// below is that call's gain from zero.
		int gain(System.Action add)
		{
			score.init();
			add();
			return score.getScore();
		}
		Assert.Equal(new[] { 80, 100, 200, 75, 150, 150, 20, 25, 25 }, new[] {
			gain(() => score.addScore(GameType.FillOne, Difficulty.easy)),
			gain(() => score.addScore(GameType.FillOne, Difficulty.medium)),
			gain(() => score.addScore(GameType.FillOne, Difficulty.advanced)),
			gain(() => score.addScore(GameType.Eat, Difficulty.easy)),
			gain(() => score.addScore(GameType.Eat, Difficulty.medium)),
			gain(() => score.addScore(GameType.Eat, Difficulty.advanced)),
			gain(() => score.addScoreMini(GameType.Eat, Difficulty.easy)),
			gain(() => score.addScoreMini(GameType.Eat, Difficulty.medium)),
			gain(() => score.addScoreMini(GameType.Eat, Difficulty.advanced)) });

		// With no penalty added since the last init, FillOne easy gives 15, the cost of the first
		// error seen in the FillOne game test.
		Assert.Equal(15, score.getCumulativePenalty(GameType.FillOne, Difficulty.easy));
		Assert.Equal(5, score.getCumulativePenalty(GameType.FillOne, Difficulty.advanced));
		Assert.Equal(0, score.getCumulativePenalty(GameType.Eat, Difficulty.easy));
		score.init();
		score.addScore(GameType.FillOne, Difficulty.advanced);
		score.addPenalty(GameType.FillOne, Difficulty.advanced, 5);
		Assert.Equal(180, score.getScore());
		// The score ends at 0 here, not below it, and a score of 0 can't be submitted.
		score.addPenalty(GameType.Eat, Difficulty.advanced, 500);
		Assert.Equal(0, score.getScore());
		Assert.False(score.canSubmit());

		int[] trophies = Enumerable.Range(0, 10).Select(i =>
		{
			score.addScore(GameType.Eat, Difficulty.advanced);
			return score.getTrophyNum();
		}).ToArray();
		// 150 a board: 450, 600, ... 1500.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 2, 2, 2, 3 }, trophies);
		// After the tenth board, with three trophies, the gold trophy is held and the score can be
		// submitted again.
		Assert.True(score.isHasGoldTrophy());
		Assert.True(score.canSubmit());
	}

	[Fact]
	public void ChronoTimePerModeAndDifficulty()
	{
		// The chrono is made outside a scene load, so the stubbed loop never runs its scripts;
		// only getTotalTime is used.
		Chrono chrono = new GameObject("chrono").AddComponent<Chrono>();
		Assert.Equal(new[] { 40f, 60f, 120f, 40f, 60f, 90f, 120f }, new[] {
			chrono.getTotalTime(GameType.FillOne, Difficulty.easy),
			chrono.getTotalTime(GameType.FillOne, Difficulty.medium),
			chrono.getTotalTime(GameType.FillOne, Difficulty.advanced),
			chrono.getTotalTime(GameType.Eat, Difficulty.easy),
			chrono.getTotalTime(GameType.Eat, Difficulty.medium),
			chrono.getTotalTime(GameType.Eat, Difficulty.advanced),
			chrono.getTotalTime(GameType.SandBox, Difficulty.easy) });
	}

	[Fact]
	public void RecorderGivesPointsAsDifferencesAndKeepsThePreviousPlayer()
	{
		BoardRecorder recorder = new BoardRecorder();
		List<PieceInfos> board = emptyBoard();
		put(board, 2, 2, PieceType.king, PieceColor.black);
		// The getters below number boards from 1, in the order they are added.
		recorder.add(board);
		recorder.add(emptyBoard());
		recorder.add(emptyBoard());
		recorder.addInfos(1, 4.5f, 0, 30, true);
		recorder.addInfos(2, 6f, 2, 55, true);
		recorder.addInfos(3, 2f, 1, 50, false);
		// The fourth values, 30, 55 and 50, act as running totals: getPoints gives each less the
		// one before, so the third is 50 − 55 = −5.
		Assert.Equal(new[] { 30, 25, -5 }, new[] { recorder.getPoints(1), recorder.getPoints(2), recorder.getPoints(3) });

		recorder.setInfosToPrevPlayer();
		Assert.Equal(new[] { 30, 25, -5 }, new[] { recorder.getPrevPoints(1), recorder.getPrevPoints(2), recorder.getPrevPoints(3) });
		Assert.Equal(6f, recorder.getPrevTime(2));
		Assert.Equal(2, recorder.getPrevNbErrors(2));
		Assert.False(recorder.getPrevSucceed(3));
		// Handing the infos to the previous player resets the current ones: time to −1 and errors
		// to 0.
		Assert.Equal(-1f, recorder.getTime(2));
		Assert.Equal(0, recorder.getNbErrors(2));

		List<PieceInfos> copy = emptyBoard();
		Assert.True(recorder.getPieceInfos(copy, 1));
		Assert.Equal(PieceType.king, copy[BoardUtils.getArrayCoord2(2, 2)].type);
		Assert.False(recorder.getPieceInfos(copy, 4));
	}

	[Fact]
	public void PandaGetsBackWhatItCreated()
	{
		string key = "test-own-key-16b";
		// Only the round trip is checked: the hidden form differs from the text, and the same key
		// brings the text back.
		string hidden = Panda.create("a text of the test's own", key);
		Assert.NotEqual("a text of the test's own", hidden);
		Assert.Equal("a text of the test's own", Panda.get(hidden, key));
	}
}
