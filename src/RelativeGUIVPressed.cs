/*
 * Implements a screen-relative GUITexture that reacts to touch. It darkens to TextureDownColor
 * while a touch begins or moves over it, returns to TextureColor when any touch ends, and plays
 * the click sound when that touch ends over it and AudioRequired is set. It takes no other action
 * on a press.
 */
using UnityEngine;

public class RelativeGUIVPressed : MonoBehaviour {
	
	public	Texture2D MainTexture;
	public	float TextureWidth;
	public	float TextureHeight;
	public	float TexturePositionWidth;
	public	float TexturePositionHeight;
	public	bool DontResetPosition;
	public	bool AudioRequired;
	public	AudioSource GuiAudio;
	public	Color TextureColor = new Color(1f,1f,1f,1f);
	public	Color TextureDownColor = new Color(1f,1f,1f,1f);
	
	void Start () {
		
		// The shared ButtonAudioB source is looked up only when sound is wanted and none was
		// assigned in the inspector.
		if (AudioRequired) {
			if (!GuiAudio) {
				GuiAudio = GameObject.Find("ButtonAudioB").audio;
			}
		}
			
		TexturePosition();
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
			if(touch.phase == TouchPhase.Ended)
			{
				// Only a touch that ends over the button plays the sound. Sliding off and
				// releasing still restores the colour.
				guiTexture.color = TextureColor;
				if (guiTexture.HitTest(touch.position))
				{
					
					
					if (AudioRequired) {
						if (GuiAudio) {
							GuiAudio.Play();
						}
					}
					
					
				}
			}
		}
	}
	
	void TexturePosition () {
		if (MainTexture)
			guiTexture.texture = MainTexture;
		
		if (!DontResetPosition)
			transform.position = Vector3.zero;
		
		// Uses the same centring calculation: for example, a TextureHeight of 96 on a 1536-high
		// screen gives 192 pixels.
		float Widthmod = ((Screen.width / 100f) * (TextureWidth/10.24f));
		float Heightmod = ((Screen.height / 100f) * (TextureHeight/7.68f));
		guiTexture.pixelInset = new Rect((Screen.width / 100f) * TexturePositionWidth - Widthmod/2,(Screen.height / 100f)  * TexturePositionHeight - Heightmod/2, Widthmod, Heightmod);
	}
	
}
