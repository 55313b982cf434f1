using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run of the program: new singletons, empty PlayerPrefs unless kept, the log captured.</summary>
static class Scene
{
	static StringWriter log;

	public static string Log { get { return log.ToString(); } }

	public static GeneralSettings Fresh(bool keepPlayerPrefs = false)
	{
		EngineLoop.Reset();
		if (!keepPlayerPrefs) PlayerPrefs.Open(null);
		foreach (System.Type type in new[] { typeof(GeneralSettings), typeof(SocialGame) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GoogleIAB.ownedForTest.Clear();
		GoogleIAB.purchasesSucceedForTest = false;
		LevelController.isInEndlessMode = LevelController.isInSurvivalMode = LevelController.isInTutorial = false;
		PrivateBehaviour.isInSurvivalMode = HummerBehaviour.isInSurvivalMode = TankBehaviour.isInSurvivalMode = false;
		MainMenuController.level = 0;
		SystemInfo.processorCount = 2;
		Debug.isDebugBuild = GeneralSettings.isDebugScheme = false;
		log = new StringWriter();
		System.Console.SetOut(log);
		return GeneralSettings.GetInstance();
	}

	/// <summary>Loads the main-menu scene as the program does, on a phone unless told otherwise.</summary>
	public static MainMenuController Load(int width = 800, int height = 480, float dpi = 240)
	{
		MainMenuController menu = MainMenuHost.LoadScene(width, height, dpi);
		ReadDisplay();
		MainMenuHost.Wait(0.5f);
		return menu;
	}

	/// <summary>Reads the device's display anew, as a new run would.</summary>
	public static void ReadDisplay()
	{
		typeof(DisplayMetricsAndroid).GetMethod("Read", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
	}

	public static Drawing Drawn(string text)
	{
		return GUI.drawn.FindLast(drawing => drawing.text == text);
	}

	public static void Tap(Rect rect)
	{
		MainMenuHost.Tap(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	public static void Tap(string text)
	{
		Tap(Drawn(text).rect);
	}

	public static int Count(string text)
	{
		return Log.Split(text).Length - 1;
	}
}
