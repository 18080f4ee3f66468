/*
 * Lays out a GUITexture button as screen percentages at Start, then reacts to touches in OnGUI: a
 * touch beginning or moving over it shows the down color, and one ending over it plays the clip
 * that AudioSetup attaches.
 */
using UnityEngine;

public class ButtonGui : MonoBehaviour {

	public Texture2D MainTexture;//Optional
	
	public float TextureWidth;
	public float TextureHeight;
	public float TexturePositionWidth;
	public float TexturePositionHeight;

	public bool DontResetPosition;
	
	public Color TextureColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color TextureDownColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	public AudioClip D;
	
	AudioSource DAudio;
	public float DVolume = 1.0f;

	void Start () {
		TexturePosition();
		AudioSetup();
	}
	
	void OnGUI () {
			
			//Connection per touch
			for(int n=0; n<Input.touchCount; n++){
				Touch touch = Input.GetTouch(n);if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)) {
				guiTexture.color = TextureDownColor;
				}
			  	if (touch.phase == TouchPhase.Moved && guiTexture.HitTest(touch.position)) {
				guiTexture.color = TextureDownColor;
				}
				// Any ended touch restores the normal color, even one lifted outside the button.
				if (touch.phase == TouchPhase.Ended) {
				guiTexture.color = TextureColor;
				}
				if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position)) {
				DAudio.Play();
				}
			}
	}
	
	void AudioSetup() {
		// The saved volume replaces the Inspector value; PlayerPrefs returns 0 when the key was
		// never set.
		DVolume = PlayerPrefs.GetFloat("AudioV");
		DAudio = gameObject.AddComponent<AudioSource>();
		DAudio.loop = false;
		DAudio.playOnAwake = false;
		DAudio.clip = D;
		DAudio.volume = DVolume;
	}
	
	void TexturePosition() { // Estirar la textura en cuestión
		if(MainTexture) { // Opcional
			guiTexture.texture = MainTexture;
		}
		if(DontResetPosition==false) {
			transform.position = Vector3.zero;
		}
		// A width of 100 gives 100 px on a 1024-wide screen and 200 px on a 2048-wide one, so sizes
		// keep their ratio to that layout.
		float width = Screen.width/100f*(TextureWidth/10.24f);
		float height = Screen.height/100f*(TextureHeight/7.68f);
		
		// Centers the inset on a screen-percentage point: on a 1024-wide screen,
		// TexturePositionWidth 50 and width 100 give a left edge of 512 - 50 = 462.
		guiTexture.pixelInset = new Rect((Screen.width)/100f*TexturePositionWidth - width/2, 
											(Screen.height)/100f*TexturePositionHeight - height/2, 
											width, height);
	}
}
