using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: loads the game's scene, then reads one command a line and prints what the screen
/// shows after each. Options: --size WIDTHxHEIGHT (640x960, portrait, by default), --seed N, and
/// --pref KEY=N for each pref a returning player has saved.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		int width = 640, height = 960, seed = 1;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args [i] == "--size") {
				var size = args [i + 1].Split ('x');
				width = int.Parse (size [0]);
				height = int.Parse (size [1]);
			} else if (args [i] == "--seed") {
				seed = int.Parse (args [i + 1]);
			} else if (args [i] == "--pref") {
				var pref = args [i + 1].Split ('=');
				PlayerPrefs.SetInt (pref [0], int.Parse (pref [1]));
			}
		}
		var scene = GameScene.Load (width, height, seed);
		Console.Write (scene.Show ());
		string line;
		while (!Player.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length == 0) {
				continue;
			}
			Console.WriteLine ("> " + line);
			try {
				scene.Run (line);
			} catch (Exception e) when (e is FormatException || e is KeyNotFoundException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine ("commands: wait SECONDS, click BUTTON, tap X Y, swipe X1 Y1 X2 Y2, key Escape|A|D");
				continue;
			}
			Console.Write (scene.Show ());
		}
	}
}
