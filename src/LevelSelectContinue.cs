/*
 * Reads touches on a level-select screen. A strip along the bottom holds the back and continue
 * buttons, and the area above it turns taps and swipes into level changes. Every action goes by
 * SendMessage to the CoverScreen object, and a missing receiver is ignored. Start converts the
 * percentage bounds to pixels and finds unassigned references by object name.
 */
using UnityEngine;

public class LevelSelectContinue : MonoBehaviour {
			
	public Texture2D MainTexture;
	public float TextureWidth;
	public float TextureHeight;
	public float TexturePositionWidth;
     public float TexturePositionHeight;
	public bool DontResetPosition;
	public bool AudioRequired;
	public AudioSource GuiAudio;
	public AudioSource GuiAudioB;
	float TX;
	float TY;
	public GUITexture BackButton;
	/// <summary>
	/// Shared with SwipeControls, which reads the touch OSTouch is handling at that moment.
	/// </summary>
	Touch touch;
	/// <summary>
	/// Entered as percent of screen height and holds pixels after Start. Touches below it hit the
	/// buttons, touches above it change level, and a touch exactly at it matches neither.
	/// </summary>
	public float TouchHeight;
	public float TouchwidthStartBack;
	public float TouchwidthEndBack;
	public float TouchwidthStartContinue;
	public float TouchwidthEndContinue;
	public Color TextureColor=new Color(1,1,1,1);
	public Color TextureDownColor=new Color(1,1,1,1);
 
  public  float minSwipeDistance=10;
 
    /// <summary>
    /// Together with startPos, holds the latest Began seen in the middle zone; swipe time is
    /// measured from it in seconds.
    /// </summary>
    public float startTime;
     private Vector2 startPos;
     public float maxSwipeTime;
	 public GameObject CoverScreen;
 
	 
	
	  void Start ()
	{
	// Multiplied in place, so Start must run only once. TouchHeight 20 on a 768-high screen
	// becomes 153.6 pixels.
	TouchHeight*=Screen.height/100f;
	TouchwidthStartBack*=Screen.width/100f;
	TouchwidthEndBack*=Screen.width/100f;
	TouchwidthStartContinue*=Screen.width/100f;
	TouchwidthEndContinue*=Screen.width/100f;
	 TexturePosition();
		
		if(AudioRequired){
		if(!GuiAudio){
			GuiAudio=GameObject.Find("ButtonAudioB").audio;
			}	
		if(!GuiAudioB){
			GuiAudioB=GameObject.Find("ButtonAudioA").audio;
			}	
		}
				
		if(!BackButton){
			BackButton=GameObject.Find("BackButton").guiTexture;
			}	
			
		if(!CoverScreen){
			CoverScreen=GameObject.Find("CoverScreen");
			}	
		
	}
	void PlusLevel(){
		if(GuiAudioB){
			GuiAudioB.Play();
			}
			CoverScreen.SendMessage("PlusLevel",SendMessageOptions.DontRequireReceiver);
		}
		void SubtractLevel(){
			if(GuiAudioB){
			GuiAudioB.Play();
			}
			CoverScreen.SendMessage("SubtractLevel",SendMessageOptions.DontRequireReceiver);
			}
		void BacktoMain(){
			// The pref is saved before ChangeTurnNow is sent, so a receiver that reads
			// MainMenuTurn sees 0.
			PlayerPrefs.SetInt("MainMenuTurn",0);
			PlayerPrefs.Save();
			CoverScreen.SendMessage("ChangeTurnNow",SendMessageOptions.DontRequireReceiver);
			if(GuiAudio){
			GuiAudio.Play();
			}			
			}
		void ContinueToPlay(){
			if(GuiAudio){
			GuiAudio.Play();
			}
			
				CoverScreen.SendMessage("ContinueToPlay",SendMessageOptions.DontRequireReceiver);
			}
	
	void Update(){
		OSTouch();
		}
	void OSTouch(){
		for (int i=0; i<Input.touchCount;i++){
				  touch=Input.GetTouch(i);
			TX=touch.position.x;
			TY=touch.position.y;
			//back button
			if(TY<TouchHeight){
			 	if(TX>TouchwidthStartBack&&TX<TouchwidthEndBack){
					
						if(touch.phase==TouchPhase.Began&&BackButton){
						BackButton.color=TextureDownColor;
						}
						if(touch.phase==TouchPhase.Stationary&&BackButton){
						BackButton.color=TextureDownColor;
						}
						// BacktoMain runs on release even when no BackButton was found; only the
						// colour change needs it.
						if(touch.phase==TouchPhase.Ended){
						if(BackButton){
						BackButton.color=TextureColor;	
						}
						BacktoMain();
						}
					}
					//continue to play
				if(TX>TouchwidthStartContinue&&TX<TouchwidthEndContinue){
			 	     if(touch.phase==TouchPhase.Began){
			      guiTexture.color=TextureDownColor;
				 }
			   if(touch.phase==TouchPhase.Stationary){
			  guiTexture.color=TextureDownColor;
				  }
				      if(touch.phase==TouchPhase.Ended){
			  guiTexture.color=TextureColor;
			 
				ContinueToPlay();
					}
				  
					}
				}
				
				//swipe controls
				if(TY>TouchHeight){
		  //back
		if(TX>TouchwidthStartBack&&TX<TouchwidthEndBack){
			 // Above the strip, the outer columns act on release only, with no swipe check: the
			 // left column steps back and the right steps forward.
			 if(touch.phase==TouchPhase.Ended){
				SubtractLevel();
				}
				}
				//plus
				   if(TX>TouchwidthStartContinue&&TX<TouchwidthEndContinue){
			  if(touch.phase==TouchPhase.Ended){
			   PlusLevel();
			    }
				}
				//in-between
				 if(TX>TouchwidthEndBack&&TX<TouchwidthStartContinue){
				 SwipeControls();
				 }
				}
		}
	}
	/// <summary>
	/// A fast, long enough move counts as a swipe, and anything else counts as a tap that
	/// continues. For example, a touch starting at x 300 and ending at x 200 after 0.2 s, with
	/// maxSwipeTime 0.5 and minSwipeDistance 10, gives distance 100 and sign -1, so it calls
	/// SubtractLevel.
	/// </summary>
	void SwipeControls(){
			switch (touch.phase) {
				//When a touch has first been detected, store the time and the touch's position
			     case TouchPhase.Began:
				startPos = touch.position;
				startTime= Time.time;
				break;
				//Report that a direction has been chosen when the finger is lifted
				case TouchPhase.Ended:
                 float swipeTime=Time.time-startTime;//get the amount of time taken to swipe
                 float swipeDist=(touch.position -startPos).magnitude;//get how far have the finger swiped
                     
				 if (swipeTime < maxSwipeTime && swipeDist > minSwipeDistance){  //if the time taken is less than the maximum swipe time allowed    and      the distance swiped is greater than the minimum swipe distance
                      
				// Distance uses both axes but direction uses only x. Mathf.Sign returns 1 for 0,
				// so a purely vertical swipe counts as right and calls PlusLevel.
				float swipeDirectionV = Mathf.Sign(touch.position.x -startPos.x);

                          if (swipeDirectionV < 0){
                              //Left
								SubtractLevel();
							  }
                         else{
                          //Right
							PlusLevel();
								}
                          }
                           else {
                          //Tap
					ContinueToPlay();
                      }
                      
				break;
				
			}
		}
		
	
	
	void TexturePosition(){
			if(MainTexture){
			guiTexture.texture=MainTexture;
			}
			// With DontResetPosition set, the transform placed in the scene stays, and pixelInset
			// is offset from it.
			if(!DontResetPosition){
			transform.position=Vector3.zero;
			}
			float textureW=Screen.width/100f*(TextureWidth/10.24f);
			float textureH=Screen.height/100f*(TextureHeight/7.68f);
			guiTexture.pixelInset=new Rect(Screen.width/100f*TexturePositionWidth-(textureW/2),Screen.height/100f*TexturePositionHeight-(textureH/2),textureW,textureH);
		
		}
		
		
}
