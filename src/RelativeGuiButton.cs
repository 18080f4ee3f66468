/*
 * Implements a configurable screen-relative touch button. It is polled every frame in Update and
 * darkens while touched. On a release over it, ShowOptions plays the click sound and sends
 * MessageToSend through SendMessage. The receiver is MessageReciever if set, otherwise this
 * object, and ValueToSend is passed as an argument only when ValueToSendinMessage is true.
 */
using UnityEngine;

public class RelativeGuiButton : MonoBehaviour {
	
	public	Texture2D MainTexture;
	public	float TextureWidth;
	public	float TextureHeight;
	public	float TexturePositionWidth;
	public	float TexturePositionHeight;
	public	bool DontResetPosition;
	public	bool AudioRequired;
	public	AudioSource GuiAudio;
	public	bool SendMessagetoGameobject;
	public	int buttonNumber;
	public	GameObject MessageReciever;
	public	string MessageToSend;
	public	bool ValueToSendinMessage;
	public	int ValueToSend;
	/// <summary>
	/// These colours are fixed here, not exposed in the inspector: mid grey normally and darker
	/// grey while pressed.
	/// </summary>
	Color TextureColor = new Color(0.5f,0.5f,0.5f,1f);
	Color TextureDownColor = new Color(0.25f,0.25f,0.25f,1f);
	
	void Start () {
		
		if (AudioRequired)
		{
			if (!GuiAudio) {
				GuiAudio = GameObject.Find("ButtonAudioB").audio;
			}
		}
			
		TexturePosition();
	}
	
	void Update () {
		OSTouch();
	}
	
	void ShowOptions () {
		if (AudioRequired)
		{
			if (GuiAudio) {
				GuiAudio.Play();
			}
		}
		
		if (SendMessagetoGameobject) {
			// A null message name only logs. With SendMessagetoGameobject false, the button only
			// plays its sound.
			if (MessageToSend != null) {
				
				if(MessageReciever) {
					if(ValueToSendinMessage) {
						// With DontRequireReceiver, a receiver that has no matching method is
						// skipped instead of an error being logged.
						MessageReciever.SendMessage(MessageToSend,ValueToSend,SendMessageOptions.DontRequireReceiver);
					} else {
						MessageReciever.SendMessage(MessageToSend,SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if(ValueToSendinMessage) {
						gameObject.SendMessage(MessageToSend,ValueToSend,SendMessageOptions.DontRequireReceiver);
					} else {
						gameObject.SendMessage(MessageToSend,SendMessageOptions.DontRequireReceiver);
					}
				}
				
			} else {
				Debug.Log("No Message To Send");
			}
		}
	}
	
	void OSTouch () {
		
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
				// Only a release over the button fires it. A touch that leaves the button sends
				// nothing, but its release still restores the colour.
				guiTexture.color = TextureColor;
				if (guiTexture.HitTest(touch.position))
				{
					ShowOptions();
				}
			}
		}
	}
	
	void TexturePosition () {
		if (MainTexture)
			guiTexture.texture = MainTexture;
		
		if (!DontResetPosition)
			transform.position = Vector3.zero;
		
		// On a 1024 by 768 screen both scale factors are 1, so TextureWidth and TextureHeight are
		// used directly as pixels.
		float Widthmod = ((Screen.width / 100f) * (TextureWidth/10.24f));
		float Heightmod = ((Screen.height / 100f) * (TextureHeight/7.68f));
		guiTexture.pixelInset = new Rect((Screen.width / 100f) * TexturePositionWidth - Widthmod/2,(Screen.height / 100f)  * TexturePositionHeight - Heightmod/2, Widthmod, Heightmod);
	}
	
}
