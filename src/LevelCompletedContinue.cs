/*
 * Implements a screen-relative button that leaves the level. A touch released over it restores
 * normal time, hides the car, plays the click sound, saves MainMenuTurn as 9 and loads scene 0.
 */
using UnityEngine;

public class LevelCompletedContinue : MonoBehaviour {
	
	public	Texture2D MainTexture;
	public	float TextureWidth;
	public	float TextureHeight;
	public	float TexturePositionWidth;
	public	float TexturePositionHeight;
	public	bool DontResetPosition;
	public	AudioSource GuiAudio;
	public	GameObject Car;
	public	Color TextureColor = new Color(1f,1f,1f,1f);
	public	Color TextureDownColor = new Color(1f,1f,1f,1f);
	
	void Start () {
		
		TexturePosition();
		GuiAudio = GameObject.Find("ButtonAudioB").audio;
		Car = GameObject.Find("SUVLevelCar");
	}
	
	void OnGUI () {
		
		for (var i=0; i<Input.touchCount; i++) {
			var touch = Input.GetTouch(i);
		
			if(touch.phase == TouchPhase.Began)
			{
				if (guiTexture.HitTest(touch.position))
				{
					guiTexture.color = TextureDownColor;
				}
			}
			if(touch.phase == TouchPhase.Moved)
			{
				if (guiTexture.HitTest(touch.position))
				{
					guiTexture.color = TextureDownColor;
				}
			}
			// Began and Moved only darken the button. The normal colour comes back when a touch
			// ends, over it or not.
			if(touch.phase == TouchPhase.Ended)
			{
				guiTexture.color = TextureColor;
				if (guiTexture.HitTest(touch.position))
				{
					
					// Time.timeScale is global and survives a scene load, so it is reset before
					// leaving.
					Time.timeScale = 1f;
					
					if (Car)
						Car.SetActive(false);
					if (GuiAudio)
						GuiAudio.Play();
					
					PlayerPrefs.SetInt("MainMenuTurn",9);
					PlayerPrefs.Save();
					
					Application.LoadLevel(0);
				}
			}
		}
	}
	
	void TexturePosition () {
		if (MainTexture)
			guiTexture.texture = MainTexture;
		
		// With the position at zero, the pixel inset is measured from the screen's lower-left
		// corner.
		if (!DontResetPosition)
			transform.position = Vector3.zero;
		
		// Sizes scale from a 1024 by 768 layout, so Widthmod is Screen.width * TextureWidth /
		// 1024. On a 2048-wide screen a TextureWidth of 128 gives 256 pixels. Positions are screen
		// percentages, and half the size is subtracted to centre the texture there: a
		// TexturePositionWidth of 50 gives x = 1024 - 128 = 896.
		float Widthmod = ((Screen.width / 100f) * (TextureWidth/10.24f));
		float Heightmod = ((Screen.height / 100f) * (TextureHeight/7.68f));
		guiTexture.pixelInset = new Rect((Screen.width / 100f) * TexturePositionWidth - Widthmod/2,(Screen.height / 100f)  * TexturePositionHeight - Heightmod/2, Widthmod, Heightmod);
	}
	
}
