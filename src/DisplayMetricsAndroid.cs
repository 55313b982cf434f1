/*
 * Reads the display's pixel size and its x and y density once, through Unity's Java bridge.
 */
using UnityEngine;

/// <summary>
/// Size and density of the device's display, read once through the Java bridge into an
/// android.util.DisplayMetrics.
/// </summary>
public class DisplayMetricsAndroid {
	
	public static int WidthPixels { get; private set; }
	public static int HeightPixels { get; private set; }
	public static float XDPI { get; private set; }
	public static float YDPI { get; private set; }
	
	/// <summary>
	/// The static constructor runs Read only on the class's first use, so later display changes are
	/// not picked up.
	/// </summary>
	static DisplayMetricsAndroid() {
		Read();
	}
	
	static void Read() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject display = activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay");
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		// getMetrics fills the object passed to it, so the fields are read only after this call.
		display.Call("getMetrics", metrics);
		
		WidthPixels = metrics.Get<int>("widthPixels");
		HeightPixels = metrics.Get<int>("heightPixels");
		XDPI = metrics.Get<float>("xdpi");
		YDPI = metrics.Get<float>("ydpi");
	}
}
