/*
 * Sizes and places a GUITexture once at start, relative to the screen: TextureWidth and
 * TextureHeight are pixels on a 1024 by 768 layout, and the position fields are the screen
 * percentages where the texture is centred.
 */
using UnityEngine;

public class RelativeGUIV : MonoBehaviour {
	
	public	Texture2D MainTexture;
	public	float TextureWidth;
	public	float TextureHeight;
	public	float TexturePositionWidth;
	public	float TexturePositionHeight;
	public	bool DontResetPosition;
	
	void Start () {
		
		TexturePosition();
	}
	
	void TexturePosition () {
		if (MainTexture)
			guiTexture.texture = MainTexture;
		
		if (!DontResetPosition)
			transform.position = Vector3.zero;
		
		float Widthmod = ((Screen.width / 100f) * (TextureWidth/10.24f));
		float Heightmod = ((Screen.height / 100f) * (TextureHeight/7.68f));
		guiTexture.pixelInset = new Rect((Screen.width / 100f) * TexturePositionWidth - Widthmod/2,(Screen.height / 100f)  * TexturePositionHeight - Heightmod/2, Widthmod, Heightmod);
	}
	
}
