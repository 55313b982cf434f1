using UnityEngine;

/// <summary>
/// The level scenes' controller; the menu sets the mode that the loaded level plays.
/// </summary>
public class LevelController : MonoBehaviour {
	
	public static bool isInEndlessMode;
	public static bool isInSurvivalMode;
	public static bool isInTutorial;
}
