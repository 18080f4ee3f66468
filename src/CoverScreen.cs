/*
 * Shows a full-screen texture and fades it with four named iTweenEvent tweens on the same object.
 * Start stretches the texture over the screen and begins the slow fade-out. Each public fade
 * method stops the other three tweens before playing its own, so after any call at most one of the
 * four is running.
 */
using UnityEngine;
using ChartboostSDK;

public class CoverScreen : MonoBehaviour {
			
	public Texture2D MainTexture;
	  void Start ()
	{
	
	TexturePosition();
	     FadeOutSlow();
		
		}
		
		/// <summary>
		/// Sized from the screen only when Start calls this, so later resolution changes don't
		/// resize the cover.
		/// </summary>
		void TexturePosition(){
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
					
		guiTexture.pixelInset=new Rect(0, 0, Screen.width  ,Screen.height );	
			
			}
		 public void FadeIn(){
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
		 iTweenEvent.GetEvent(gameObject, "FadeInV").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOutSlow").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOut").Stop();
		  iTweenEvent.GetEvent(gameObject, "FadeIn").Play();
		
		 }
		 /// <summary>
		 /// Same as FadeIn except for which tween plays.
		 /// </summary>
		 public void FadeInV(){
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
		 iTweenEvent.GetEvent(gameObject, "FadeOutSlow").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOut").Stop();
		iTweenEvent.GetEvent(gameObject, "FadeIn").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeInV").Play();
		
		 }
		 
		  public void FadeOutSlow(){
		 iTweenEvent.GetEvent(gameObject, "FadeInV").Stop();
		iTweenEvent.GetEvent(gameObject, "FadeIn").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOut").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOutSlow").Play();
		  
		 }
		  public void FadeOut(){
		  iTweenEvent.GetEvent(gameObject, "FadeInV").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOutSlow").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeIn").Stop();
		 iTweenEvent.GetEvent(gameObject, "FadeOut").Play();
		  
		 }
		 
}
