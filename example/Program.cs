// Starts the main menu on the engine stand-in, on a phone screen, and runs the commands typed on
// standard input: tap X Y, swipe X Y DX, wait S, back.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		PlayerPrefs.Open("PlayerPrefs.txt");
		MainMenuHost.LoadScene(800, 480, 240);
		MainMenuHost.Wait(0.5f);
		PrintScreen();
		string line;
		while (!MainMenuHost.Ended && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) continue;
			if (MainMenuHost.Run(line)) PrintScreen();
			else Console.WriteLine("cannot read: " + line + " (commands: tap X Y, swipe X Y DX, wait S, back)");
		}
		if (EngineLoop.hasQuit) Console.WriteLine("application quit");
		else if (EngineLoop.loadedLevel != null)
			Console.WriteLine("level loaded: {0} (level {1}, endless {2}, survival {3}, tutorial {4})", EngineLoop.loadedLevel,
				MainMenuController.level, LevelController.isInEndlessMode, LevelController.isInSurvivalMode, LevelController.isInTutorial);
	}

	static void PrintScreen()
	{
		Console.WriteLine("-- screen at {0:0.00} s", Time.time);
		foreach (Drawing drawing in GUI.drawn) Console.WriteLine("  " + drawing);
	}
}
