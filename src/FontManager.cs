/*
 * A component that holds the big font, which the host's scene setup assigns.
 */
using UnityEngine;

public class FontManager : MonoBehaviour {
	
	public Font bigFont;
}
