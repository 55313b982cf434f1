using UnityEngine;

/// <summary>
/// Translates the menu's texts into the player's language. The English texts are the keys, and no
/// translation ships, so every text is answered as it is.
/// </summary>
public class L18n : MonoBehaviour {
	
	public string Get(string text) {
		return text;
	}
}
