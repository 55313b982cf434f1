// Stand-in for Unity's bridge to the device's Java classes: the activity, its display metrics taken
// from the screen, and the Java plugins of the outside SDKs (see Appnext.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

		object Invoke(string methodName, object[] args)
		{
			switch (className + "." + methodName) {
			case "android.app.Activity.getWindowManager":
				return new AndroidJavaObject("android.view.WindowManager");
			case "android.view.WindowManager.getDefaultDisplay":
				return new AndroidJavaObject("android.view.Display");
			// getMetrics copies Screen's width, height and dpi, with one dpi for both axes, not
			// the device's display.
			case "android.view.Display.getMetrics":
				Dictionary<string, object> metrics = ((AndroidJavaObject)args[0]).fields;
				metrics["widthPixels"] = Screen.width;
				metrics["heightPixels"] = Screen.height;
				metrics["xdpi"] = metrics["ydpi"] = Screen.dpi;
				return null;
			}
			if (className == AppnextUnityPlugin.className) return AppnextUnityPlugin.Call(this, methodName, args);
			// Any other method throws here, unlike Unity, which calls the Java method.
			throw new InvalidOperationException("no Java method " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (className + "." + fieldName != "com.unity3d.player.UnityPlayer.currentActivity")
				throw new InvalidOperationException("no Java field " + className + "." + fieldName);
			return (T)(object)new AndroidJavaObject("android.app.Activity");
		}
	}
}
