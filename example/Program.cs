/*
 * Reads commands from standard input one line at a time, hands each one to the matching Host call
 * and prints a notice when that call fails. Engine reports go straight to the console and progress
 * is saved in game.prefs. The loop ends at quit or at the end of input, and then the engine is
 * shut down.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from standard input, one command a line; prints what happens.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Report = Console.WriteLine;
		Host.Start("game.prefs");
		Console.WriteLine("commands: wait S, tap NAME, drag X0 Y0 X1 Y1, key escape, hit NAME, pass NAME, rest, show, quit");

		string lLine;
		while ((lLine = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so runs of spaces between words do no harm and a blank
			// line yields no words.
			string[] lWords = lLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0)
			{
				continue;
			}
			if (lWords[0] == "quit")
			{
				break;
			}
			if (!Run(lWords))
			{
				Console.WriteLine("not understood or not found: " + lLine.Trim());
			}
		}
		Engine.Quit();
	}

	private static bool Run(string[] pWords)
	{
		string lArgument = pWords.Length > 1 ? pWords[1] : "";
		float lfNumber;
		switch (pWords[0])
		{
			case "wait":
				// Invariant culture makes "0.5" parse the same way in every locale; Host.Wait then
				// rounds it to 30 frames at 60 per second.
				if (!float.TryParse(lArgument, NumberStyles.Float, CultureInfo.InvariantCulture, out lfNumber))
				{
					return false;
				}
				Host.Wait(lfNumber);
				return true;
			case "tap":
				return Host.Tap(lArgument);
			case "drag":
				float[] lArrNumbers = new float[4];
				for (int li = 0; li < 4; li++)
				{
					if (pWords.Length != 5 || !float.TryParse(pWords[li + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out lArrNumbers[li]))
					{
						return false;
					}
				}
				Host.Drag(lArrNumbers[0], lArrNumbers[1], lArrNumbers[2], lArrNumbers[3]);
				return true;
			case "key":
				if (lArgument != "escape")
				{
					return false;
				}
				Host.Key(KeyCode.Escape);
				return true;
			case "hit":
				return Host.Hit(lArgument);
			case "pass":
				return Host.Pass(lArgument);
			case "rest":
				return Host.Rest();
			case "show":
				Console.Write(Host.Show());
				return true;
			default:
				return false;
		}
	}
}
