using UnityEngine;

public class StatusController : MonoBehaviour {
	
	// The appnext plugin that the main menu sets up, handed on to the level scenes.
	public static AndroidJavaObject appnext;
}
