using UnityEngine;

/// <summary>
/// Keeps the chosen level and the highest completed level in PlayerPrefs, so they outlast scene
/// loads, hands them to the menu and loads the chosen level.
/// </summary>
public class GameManager : MonoBehaviour {
	
	// Matches the cover's FadeInV, so the level loads once the screen has faded to white.
	public float FadeTime = 1.0f;
	
	void StartNow () {
		MainMenuManager Menu = GameObject.Find("CoverScreen").GetComponent<MainMenuManager>();
		Menu.StartLevel(PlayerPrefs.GetInt("LevelSelected"));
		Menu.StartLevelCompleted(PlayerPrefs.GetInt("LevelCompleted"));
	}
	
	void SaveV (int LevelSelectedV) {
		PlayerPrefs.SetInt("LevelSelected", LevelSelectedV);
		PlayerPrefs.Save();
		Invoke("LoadSelectedLevel", FadeTime);
	}
	
	// Scene 0 is the first load and scene 1 the menu, so level N is scene N + 1.
	void LoadSelectedLevel () {
		Application.LoadLevel(PlayerPrefs.GetInt("LevelSelected") + 1);
	}
	
	// The car sends a fixed value; the level just completed is the one chosen in the menu.
	void LevelCompletedNow (int value) {
		int LevelV = PlayerPrefs.GetInt("LevelSelected");
		if (LevelV > PlayerPrefs.GetInt("LevelCompleted")) {
			PlayerPrefs.SetInt("LevelCompleted", LevelV);
			PlayerPrefs.Save();
		}
	}
}
