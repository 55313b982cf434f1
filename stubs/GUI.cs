// Stand-in for Unity's immediate-mode GUI: no renderer, each frame's OnGUI calls are recorded so
// that the host can show what the screen holds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Font : Object { }

	public class GUIStyle
	{
		public Font font;
		public float fixedHeight, fixedWidth;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}

	/// <summary>One thing OnGUI drew: a label (its text), a texture (its name) or a slider (its value).</summary>
	public class Drawing
	{
		public string kind, text, skin;
		public Rect rect;
		public float alpha;

		public override string ToString()
		{
			return string.Format("{0} \"{1}\" {2} alpha {3:0.00}{4}", kind, text, rect, alpha, skin == null ? "" : " skin " + skin);
		}
	}

	public static class GUI
	{
		public static readonly List<Drawing> drawn = new List<Drawing>();
		public static GUISkin skin = new GUISkin();
		public static Color color = new Color(1, 1, 1, 1);

		static void Record(string kind, string text, Rect rect, string skinName)
		{
			drawn.Add(new Drawing { kind = kind, text = text, rect = rect, alpha = color.a, skin = skinName });
		}

		public static void Label(Rect position, string text) { Record("label", text, position, skin.name); }

		public static void DrawTexture(Rect position, Texture image) { Record("texture", image.name, position, null); }

		/// <summary>Answers the value under a touch inside the slider, else the value it was given.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			foreach (Touch touch in Input.touches) {
				Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if (position.Contains(point))
					value = leftValue + (point.x - position.x) / position.width * (rightValue - leftValue);
			}
			Record("slider", value.ToString("0.00"), position, null);
			return value;
		}
	}
}
