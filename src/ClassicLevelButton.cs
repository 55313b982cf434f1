using UnityEngine;

/// <summary>
/// A level button of the classic mode sheet. The buttons stand rowItems a row and 3 rows a page, each
/// page one screen width further right, all moved by scrollPosition. Button size, margins and padding
/// are fractions of the screen, the stars' sizes and margins fractions of the button.
/// </summary>
public class ClassicLevelButton {
	
	public static Texture defaultTexture;
	public static Texture pressedTexture;
	public static GUISkin defaultSkin;
	public static GUISkin pressedSkin;
	public static float buttonSize;
	public static float leftMargin;
	public static float topMargin;
	public static float padding;
	public static int rowItems;
	
	public static Texture starNotAchievedTexture;
	public static Texture starAchievedTexture;
	public static float starSize;
	public static float starTopMargin;
	public static float starLeftMargin;
	public static float starPadding;
	
	public static MainMenuController mainMenuController;
	public static bool allButtonsEnabled;
	public static Vector2 scrollPosition;
	
	public int level;
	
	public ClassicLevelButton(int level) {
		this.level = level;
	}
	
	public Rect ComputeRect() {
		int pageItems = rowItems * 3;
		int page = (level - 1) / pageItems;
		int row = (level - 1) % pageItems / rowItems;
		int column = (level - 1) % rowItems;
		float size = buttonSize * Screen.height;
		float step = size + padding * Screen.width;
		float x = leftMargin * Screen.width + column * step + page * Screen.width + scrollPosition.x;
		float y = topMargin * Screen.height + row * step;
		return new Rect(x, y, size, size);
	}
	
	public Rect ComputeStarRect(Rect button, int star) {
		float size = starSize * button.width;
		float x = button.x + starLeftMargin * button.width + star * (size + starPadding * button.width);
		float y = button.y + button.height + starTopMargin * button.width;
		return new Rect(x, y, size, size);
	}
	
	public void Draw() {
		Rect rect = ComputeRect();
		bool isPressed = MainMenuController.isTouchIn(rect);
		GUI.DrawTexture(rect, isPressed ? pressedTexture : defaultTexture);
		GUISkin oldSkin = GUI.skin;
		GUI.skin = isPressed ? pressedSkin : defaultSkin;
		GUI.Label(rect, level.ToString());
		GUI.skin = oldSkin;
		
		GeneralSettings settings = mainMenuController.settings;
		int stars = settings.GetLevelStars(level);
		for (int i = 0; i < settings.MaxStarNumber; i++)
			GUI.DrawTexture(ComputeStarRect(rect, i), i < stars ? starAchievedTexture : starNotAchievedTexture);
	}
	
	public static void OnGUIDraw() {
		foreach (ClassicLevelButton button in mainMenuController.classicModeButtons) button.Draw();
	}
	
	// A button released under the finger plays its level
	public static void OnUpdate() {
		foreach (ClassicLevelButton button in mainMenuController.classicModeButtons) {
			if (MainMenuController.isUpTouchIn(button.ComputeRect())) {
				MainMenuController.level = button.level;
				mainMenuController.shellSound.Play();
				mainMenuController.StartCoroutine(mainMenuController.FadeOutSoundAndLoadLevel("ClassicModeLevel" + button.level));
				return;
			}
		}
	}
}
