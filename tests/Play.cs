// What the tests share: a fresh start of the host's scene (its own PlayerPrefs file), stepped with
// a fixed delta, and the board's cells to aim a tap at.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static Scene start(string prefs = "")
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
		Environment.SetEnvironmentVariable("GOOGLE_PLAY_RESULT", null);
		return new Scene();
	}

	/// <summary>
	/// At the main menu, the splash gone: signed in by itself, or with the connect prompt closed.
	/// </summary>
	public static Scene menu(bool signedIn = false)
	{
		Scene scene = start(signedIn ? KeyPref.GoogleConnected + "=1" : "");
		scene.run(3.5f);
		if (!signedIn)
		{
			scene.press("beginConnect_close");
			scene.run(0.5f);
		}
		return scene;
	}

	/// <summary>
	/// From the main menu to a board in play, after the get-ready and go.
	/// </summary>
	public static void game(Scene scene, string mode = "fillOne", string level = "Easy")
	{
		Assert.True(scene.press(mode + "_open"));
		scene.run(0.5f);
		Assert.True(scene.press(mode + "_" + level));
		scene.run(3.5f);
	}

	public static T field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	public static List<PieceInfos> pieces(Scene scene) => field<List<PieceInfos>>(scene.board, "_pieceInfosList");
	public static List<EnnemyInfos> ennemies(Scene scene) => field<List<EnnemyInfos>>(scene.board, "_ennemyInfosList");
	public static List<Help> helps(Scene scene) => field<List<Help>>(scene.board, "_helpList");

	public static void tap(Scene scene, IntVector2 cell)
	{
		Vector3 pixel = scene.cell(cell.x, cell.y);
		Input.tap(pixel.x, pixel.y);
		scene.run(0.1f);
	}

	/// <summary>
	/// The first empty cell that is attacked, or not, on the board in play.
	/// </summary>
	public static IntVector2 emptyCell(Scene scene, bool attacked)
	{
		List<PieceInfos> board = pieces(scene);
		List<EnnemyInfos> attacks = ennemies(scene);
		return BoardUtils.getVectorCoord(Enumerable.Range(0, 64).First(i => board[i].type == PieceType.empty && attacks[i].enabled == attacked));
	}

	/// <summary>
	/// Solves the FillOne board in play, then lets the next one come.
	/// </summary>
	public static void solve(Scene scene)
	{
		tap(scene, emptyCell(scene, false));
		scene.run(1.2f);
	}

	/// <summary>
	/// Gives up the game in play, on to the score screen (or the popup before it).
	/// </summary>
	public static void giveUp(Scene scene)
	{
		Assert.True(scene.press("giveUp_Open"));
		scene.run(0.5f);
		Assert.True(scene.press("showScore"));
		scene.run(1.5f);
	}

	public static GameObject find(string name) => PlayerLoop.gameObjects.First(go => go.name == name);
	public static string text(string label) => find(label).GetComponent<UILabel>().text;

	public static string output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return captured.ToString();
	}

	public static List<PieceInfos> emptyBoard()
	{
		return Enumerable.Range(0, 64).Select(i => new PieceInfos()).ToList();
	}

	public static List<EnnemyInfos> noAttacks()
	{
		return Enumerable.Range(0, 64).Select(i => new EnnemyInfos()).ToList();
	}

	public static void put(List<PieceInfos> board, int x, int y, PieceType type, PieceColor color)
	{
		board[BoardUtils.getArrayCoord2(x, y)] = new PieceInfos(type, color);
	}
}
