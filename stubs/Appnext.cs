// Stand-in for the appnext ad SDK's Java plugin, reached through AndroidJavaObject: it keeps the app
// id and logs the bubble ad it would show. It opens no connection.
namespace UnityEngine
{
	static class AppnextUnityPlugin
	{
		public const string className = "com.appnext.appnextsdk.AppnextUnityPlugin";

		public static object Call(AndroidJavaObject plugin, string methodName, object[] args)
		{
			if (methodName == "setAppID") plugin.fields["appID"] = args[0];
			else if (methodName == "showBubble") Debug.Log("appnext: bubble ad shown, app id " + plugin.fields["appID"]);
			else throw new System.InvalidOperationException("no Java method " + className + "." + methodName);
			return null;
		}
	}
}
