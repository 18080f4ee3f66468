/*
 * A touch button that, when released inside its screen rectangle, plays a click and shows a
 * Chartboost interstitial, then opens Everyplay. The handlers added in OnEnable set ShouldShowV
 * when the ad is displayed, clicked, closed, dismissed or fails to load. A half-second repeating
 * poll started by ShareBigV picks up that flag, clears it, stops itself and shows Everyplay when
 * Everyplay is supported.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using ChartboostSDK;

public class LeaderBoards : MonoBehaviour {
	
	
	
	public Texture2D MainTexture;
	public float TextureWidth;
	public float TextureHeight;
	float TX;
	float TY;
	public float TexturePositionWidth;
     public float TexturePositionHeight;
	/// <summary>
	/// Entered as percent of the screen; TexturePosition rewrites them as pixels, so 40 on a
	/// 1024-wide screen becomes 409.6.
	/// </summary>
	public float TouchwidthStart;
	public float TouchwidthEnd;
	public float TouchHeightStart;
	public float TouchHeightEnd;
	public AudioSource GuiAudio;
	public Color TextureColor=new Color(1,1,1,1);
	public Color TextureDownColor=new Color(1,1,1,1);
	bool ShouldShowV;
	
	void Start ()
	{
		ShouldShowV=false;
	 TexturePosition();
		
	if(!GuiAudio){
	GuiAudio=GameObject.Find("ButtonAudioB").audio;
	}	
		
	}
	void Update(){
		
		for (int i=0; i<Input.touchCount;i++){
			Touch touch=Input.GetTouch(i);
			TX=touch.position.x;
			TY=touch.position.y;
			
		// Strict bounds leave out the edges. Only the position at release is tested, so a touch
		// that began outside but ends inside still fires.
		if(TX>TouchwidthStart&&TX<TouchwidthEnd&&TY>TouchHeightStart&&TY<TouchHeightEnd){
			 
			 	if(touch.phase==TouchPhase.Began){
			 guiTexture.color=TextureDownColor;
				}
			 
			if(touch.phase==TouchPhase.Stationary){
			 guiTexture.color=TextureDownColor;
				}
				if(touch.phase==TouchPhase.Ended){
			 guiTexture.color=TextureColor; 
			 if(GuiAudio){
			GuiAudio.Play();
			}
			ShareBigV();
			
		}
	}
}
	}
	/// <summary>
	/// Each tap adds another CheckShowingV repeat. The CancelInvoke by name there stops all of them
	/// at once.
	/// </summary>
	void ShareBigV(){
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		Chartboost.showInterstitial(CBLocation.HomeScreen);
		InvokeRepeating("CheckShowingV",0.5f,0.5f);
	}
	
	void CheckShowingV(){
		if(ShouldShowV){
			ShouldShowV=false;
			CancelInvoke("CheckShowingV");
			// Check if Everyplay is supported
    if (Everyplay.IsSupported()) {
 
	  Everyplay.Show();
}
		}
	}
	
	void TexturePosition(){
		if(MainTexture){
			guiTexture.texture=MainTexture;
			}
			transform.position=Vector3.zero;
			// Scales TextureWidth by Screen.width/1024 and TextureHeight by Screen.height/768. For
			// example, TextureWidth 200 on a 2048-wide screen gives 400 pixels.
			float textureW=Screen.width/100f*(TextureWidth/10.24f);
			float textureH=Screen.height/100f*(TextureHeight/7.68f);
				
		// The position fields give the centre in percent, and subtracting half the size centres
		// the texture there. For example, 50 on a 1024-wide screen with width 200 gives x 412.
		guiTexture.pixelInset=new Rect(Screen.width/100f*TexturePositionWidth-(textureW/2),Screen.height/100f*TexturePositionHeight-(textureH/2),textureW,textureH);
	
			// Converted in place, so this must run only once; a second call would scale the pixel
			// values again.
			TouchwidthStart=Screen.width/100f*TouchwidthStart;
			TouchwidthEnd=Screen.width/100f*TouchwidthEnd;
			TouchHeightStart=Screen.height/100f*TouchHeightStart;
			TouchHeightEnd=Screen.height/100f*TouchHeightEnd;
			
	}
	void OnDisable()
	{
		// Remove delegates when disabled, just as a safety
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToRecordClick -= didFailToRecordClick;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo -= willDisplayVideo;
	}
	/// <summary>
	/// Paired with the removals in OnDisable, so each handler stays registered at most once while
	/// the object is active.
	/// </summary>
	void OnEnable()
	{
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToRecordClick += didFailToRecordClick;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	}
	
	
		void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		ShouldShowV=true;
	}
	void didDismissInterstitial(CBLocation location)
	{
		ShouldShowV=true;
	}

	void didCloseInterstitial(CBLocation location)
	{
		ShouldShowV=true;
	}

	void didClickInterstitial(CBLocation location)
	{
		ShouldShowV=true;
	}

	void didCacheInterstitial(CBLocation location)
	{
	}

	bool shouldDisplayInterstitial(CBLocation location)
	{
		return true;
	}

	/// <summary>
	/// Also set on display, so the poll can fire without waiting for a close or dismiss.
	/// </summary>
	void didDisplayInterstitial(CBLocation location)
	{
		ShouldShowV=true;
	}

	void didFailToRecordClick(CBLocation location, CBImpressionError error)
	{
	}

	void didPauseClickForConfirmation()
	{
	}

	void willDisplayVideo(CBLocation location)
	{
	}	
}
