using UnityEngine;

public class ContinueHowToPlay : MonoBehaviour {
	
	public Texture2D MainTexture;
	public float TextureWidth;
	public float TextureHeight;
		
	public float TexturePositionWidth;
	public float TexturePositionHeight;
	
	public bool DontResetPosition;
	
	public Color TextureColor = new Color(1, 1, 1, 1);
	public Color TextureDownColor = new Color(1, 1, 1, 1);
	
	public AudioSource GuiAudio;	

	public GameObject HowToPlayManager;
			
	/// <summary>
	/// Sizes and places the texture first, then finds the click sound and the object that receives
	/// each tutorial step by name.
	/// </summary>
	void Start(){
		
		TexturePosition();
		
		GuiAudio = GameObject.Find("ButtonAudioB").audio;
		HowToPlayManager = GameObject.Find("ButtonBG");
		
	}
	

	void OnGUI(){
		
		foreach(Touch touch in Input.touches){
			// Pressing or holding a touch over the button shows the pressed colour.
			if((touch.phase == TouchPhase.Began) && guiTexture.HitTest(touch.position)){
				guiTexture.color = TextureDownColor;
			}
			if((touch.phase == TouchPhase.Stationary) && guiTexture.HitTest(touch.position)){
				guiTexture.color = TextureDownColor;			}		
			// Only a release over the button advances the tutorial. Lifting the finger elsewhere
			// restores the colour alone.
			if(touch.phase == TouchPhase.Ended){
				guiTexture.color = TextureColor;
			}
			if((touch.phase == TouchPhase.Ended) && guiTexture.HitTest(touch.position)){
				SendV();			
			}		
		}
	}
	
	void SendV(){
		if(GuiAudio){GuiAudio.Play();}
		
		// DontRequireReceiver sends the message without error when the receiver lacks a
		// HowToPlaySequence method.
		HowToPlayManager.SendMessage("HowToPlaySequence", SendMessageOptions.DontRequireReceiver);
	}	

	void TexturePosition(){
		
		if(MainTexture){
			guiTexture.texture = MainTexture;
		}
		
		// With the transform at the origin, the pixel inset alone fixes the on-screen placement.
		if(!DontResetPosition){
			transform.position = Vector3.zero;
		}

        // Sizes scale from a 1024 by 768 reference: TextureWidth 200 on a 2048-wide screen gives
        // 20.48 * 19.53, about 400 pixels.
        float ScaledWidth = (Screen.width /100f) * (TextureWidth/10.24f);
        float ScaledHeight = (Screen.height /100f) * (TextureHeight/7.68f);

        // Position fields are screen percentages, and subtracting half the size centres the
        // texture there.
        guiTexture.pixelInset = new Rect((Screen.width/100f) * TexturePositionWidth - ScaledWidth/2, 
                                          (Screen.height/100f) * TexturePositionHeight - ScaledHeight/2, 
                                            ScaledWidth, 
                                            ScaledHeight);	
	}
}
