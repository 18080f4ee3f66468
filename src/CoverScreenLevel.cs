/*
 * A two-tween cover. Start fills the screen and fades out, FadeIn re-enables the texture at z 11
 * before fading in, and FadeOutDone hides it.
 */
using UnityEngine;

public class CoverScreenLevel : MonoBehaviour {
			
	public Texture2D MainTexture;
	  void Start ()
	{
	 transform.position=new Vector3(0,0,11);
	TexturePosition();
	    FadeOut();
		
		}
		
		void TexturePosition(){
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
					
		guiTexture.pixelInset=new Rect(0, 0, Screen.width  ,Screen.height );	
			
			}
		
		 public void FadeIn(){
			 transform.position=new Vector3(0,0,11);
			guiTexture.enabled=true;
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
		iTweenEvent.GetEvent(gameObject, "FadeOut").Stop();
	        iTweenEvent.GetEvent(gameObject, "FadeIn").Play();
		
		 }
		  public void FadeOut(){
		iTweenEvent.GetEvent(gameObject, "FadeIn").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOut").Play();
		 
		 }
		 
		 
		 public void FadeOutDone(){
			guiTexture.enabled=false;
			// x -1000 lies far outside the 0 to 1 viewport range that GUITexture positions use, so
			// the texture stays off screen.
			transform.position=new Vector3(-1000,0,11);
		 }
		 
}
