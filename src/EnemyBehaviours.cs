using UnityEngine;

// The enemies of the level scenes; the menu tells them whether the loaded level is a survival level.

public class PrivateBehaviour : MonoBehaviour {
	
	public static bool isInSurvivalMode;
}

public class HummerBehaviour : MonoBehaviour {
	
	public static bool isInSurvivalMode;
}

public class TankBehaviour : MonoBehaviour {
	
	public static bool isInSurvivalMode;
}
