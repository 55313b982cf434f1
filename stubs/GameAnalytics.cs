// Stand-in for the GameAnalytics SDK: a session with the keys and build it was given, and design
// events logged in it. It sends nothing.
using UnityEngine;

public class GA : MonoBehaviour
{
	public string PublicKey, PrivateKey, Build;
	public bool IncludeSystemSpecs, ArchiveData;
	internal static GA session;

	public void Activate()
	{
		session = this;
		Debug.Log("GameAnalytics: session started, game key " + PublicKey + ", build " + Build);
	}
}

public static class GA_Design
{
	public static void NewEvent(string eventName)
	{
		Debug.Log("GameAnalytics: event " + eventName + (GA.session == null ? ", no session" : ", build " + GA.session.Build));
	}
}
