// The host's start: it loads the scene and runs its frames in real time, taking one command a line
// from standard input between them (see README.md), until the input ends or the game quits.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene scene = new Scene();
		BlockingCollection<string> commands = new BlockingCollection<string>();
		new Thread(() =>
		{
			for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
			{
				commands.Add(line);
			}
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		double busyUntil = 0;
		while (!PlayerLoop.quit)
		{
			if (clock.Elapsed.TotalSeconds >= busyUntil)
			{
				if (commands.TryTake(out string command))
				{
					busyUntil = clock.Elapsed.TotalSeconds + run(scene, command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
				}
				else if (commands.IsCompleted)
				{
					break;
				}
			}
			double now = clock.Elapsed.TotalSeconds;
			PlayerLoop.step((float)(now - last));
			last = now;
			Thread.Sleep(15);
		}
	}

	/// <summary>
	/// Runs one command; returns the seconds to let the game run before the next one.
	/// </summary>
	private static double run(Scene scene, string[] words)
	{
		try
		{
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				case "tap":
					Input.tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "back":
					Input.back();
					break;
				case "press":
					scene.press(words[1]);
					break;
				case "wait":
					return double.Parse(words[1], CultureInfo.InvariantCulture);
				case "pause":
					Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
					break;
				case "show":
					Console.Write(scene.show());
					break;
				case "":
					return 0;
				default:
					Console.WriteLine("commands: tap X Y, back, press NAME, wait S, pause S, show");
					return 0;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("commands: tap X Y, back, press NAME, wait S, pause S, show");
		}
		return 0.1;
	}
}
