/*
 * Returns to the main menu from play. A touch released over the GUITexture restores time scale 1,
 * stops the Everyplay recording, hides the car, plays the click sound, saves MainMenuTurn as 0 and
 * loads scene 0. Touches that begin or move over it only tint it with TextureDownColor.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {
	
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
			// Every ended touch resets the tint, even one released elsewhere, so dragging off the
			// button cancels the press.
			if(touch.phase == TouchPhase.Ended)
			{
				guiTexture.color = TextureColor;
				if (guiTexture.HitTest(touch.position))
				{
					
					Time.timeScale = 1f;
					
					Everyplay.StopRecording();
					
					if (Car)
						Car.SetActive(false);
					if (GuiAudio)
						GuiAudio.Play();
					
					// Save writes the value out before the scene is replaced.
					PlayerPrefs.SetInt("MainMenuTurn",0);
					PlayerPrefs.Save();
					
					Application.LoadLevel(0);
				}
			}
		}
	}
	
	void TexturePosition () {
		if (MainTexture)
			guiTexture.texture = MainTexture;
		
		if (!DontResetPosition)
			transform.position = Vector3.zero;
		
		// Width and height are scaled from a 1024 by 768 layout, and the inset is centred on the
		// percentage position. For example, a TexturePositionHeight of 10 on a 768-high screen
		// centres the texture at y = 76.8.
		float Widthmod = ((Screen.width / 100f) * (TextureWidth/10.24f));
		float Heightmod = ((Screen.height / 100f) * (TextureHeight/7.68f));
		guiTexture.pixelInset = new Rect((Screen.width / 100f) * TexturePositionWidth - Widthmod/2,(Screen.height / 100f)  * TexturePositionHeight - Heightmod/2, Widthmod, Heightmod);
	}
	
}
