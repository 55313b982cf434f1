// The engine's part for the main-menu scene: it loads the scene as the scene file would, then feeds
// it frames, touches and keys through the engine stand-in.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class MainMenuHost
{
	public const float FrameTime = 1f / 30;

	public static bool Ended { get { return EngineLoop.loadedLevel != null || EngineLoop.hasQuit; } }

	/// <summary>
	/// One GameObject with the menu, its translations, fonts and sounds (the music first, so that it is
	/// the object's audio); textures, skins and font are blank named placeholders.
	/// </summary>
	public static MainMenuController LoadScene(int width, int height, float dpi)
	{
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		GameObject menuObject = new GameObject("MainMenu");
		AudioSource music = menuObject.AddComponent<AudioSource>();
		AudioSource shell = menuObject.AddComponent<AudioSource>();
		menuObject.AddComponent<L18n>();
		menuObject.AddComponent<FontManager>().bigFont = new Font { name = "bigFont" };
		MainMenuController menu = menuObject.AddComponent<MainMenuController>();
		menu.bgMusic = music;
		menu.shellSound = shell;
		menu.gameAnalyticsPrefab = new GameObject("GameAnalytics");
		menu.gameAnalyticsPrefab.AddComponent<GA>();
		foreach (FieldInfo field in typeof(MainMenuController).GetFields()) {
			if (field.FieldType == typeof(Texture)) field.SetValue(menu, new Texture { name = field.Name });
			else if (field.FieldType == typeof(GUISkin)) field.SetValue(menu, new GUISkin { name = field.Name });
		}
		return menu;
	}

	static void Frame(params Touch[] touches)
	{
		if (Ended) return;
		Input.touches = touches;
		EngineLoop.Frame(FrameTime);
	}

	static Touch Finger(float x, float y, float dx, TouchPhase phase)
	{
		return new Touch { position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, 0), deltaTime = FrameTime, phase = phase };
	}

	/// <summary>A finger down and up at x, y: screen pixels with the origin at the top left.</summary>
	public static void Tap(float x, float y)
	{
		Frame(Finger(x, y, 0, TouchPhase.Began));
		Frame(Finger(x, y, 0, TouchPhase.Ended));
	}

	/// <summary>A finger put down at x, y, dragged dx pixels sideways over five frames and lifted.</summary>
	public static void Swipe(float x, float y, float dx)
	{
		Frame(Finger(x, y, 0, TouchPhase.Began));
		for (int i = 1; i <= 5; i++) Frame(Finger(x + dx * i / 5, y, dx / 5, TouchPhase.Moved));
		Frame(Finger(x + dx, y, 0, TouchPhase.Ended));
	}

	public static void Wait(float seconds)
	{
		for (float waited = 0; waited < seconds; waited += FrameTime) Frame();
	}

	public static void Back()
	{
		Input.keysUp.Add(KeyCode.Escape);
		Frame();
	}

	/// <summary>Runs one command line; false when it can't be read.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[words.Length];
		for (int i = 1; i < words.Length; i++)
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return false;
		string command = words.Length == 0 ? "" : words[0] + " " + (words.Length - 1);
		switch (command) {
		case "tap 2": Tap(numbers[1], numbers[2]); return true;
		case "swipe 3": Swipe(numbers[1], numbers[2], numbers[3]); return true;
		case "wait 1": Wait(numbers[1]); return true;
		case "back 0": Back(); return true;
		}
		return false;
	}
}
