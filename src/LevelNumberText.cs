using UnityEngine;

/// <summary>
/// Sits on FinalNumber in the level selector and shows the level number that MainMenuManager sends
/// with ChangeNumber whenever the chosen level changes.
/// </summary>
public class LevelNumberText : MonoBehaviour {
	
	void ChangeNumber (int LevelV) {
		guiText.text = LevelV.ToString();
	}
}
