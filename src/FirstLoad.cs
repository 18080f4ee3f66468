using UnityEngine;

public class FirstLoad : MonoBehaviour {
	
	void Start () {
		//When the game just opens:
		PlayerPrefs.SetFloat("AudioV", 1.0f);
		PlayerPrefs.Save();
		
		// Index 1 in Build Settings must be the menu scene.
		Application.LoadLevel(1);//Menu is 1 for Build
	}
}
