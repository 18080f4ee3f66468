/*
 * Runs the main menu scene. Start finds any unassigned panels by name, hides the share and rate
 * prompts, and tells GameManager to start. It then uses PlayerPrefs counters to choose between a
 * share prompt, a rate prompt or the normal menu. CheckMainMenuTurn reads the stored
 * "MainMenuTurn" value to pick which panel to show. Level browsing keeps LevelSelected within
 * 1..totalLevels, sends it to FinalNumber and toggles VLock. SaveLevel passes the chosen level to
 * GameManager and starts the screen and music fades.
 */
using UnityEngine;



public class MainMenuManager : MonoBehaviour {
	
	public GameObject ShareGame; 
	public GameObject ShareGameContinued; 
	
	public GameObject RateGame; 
	
	public GameObject MainMenuHolder; 
	public GameObject LevelSelector; 
	public GameObject OptionsMenu; 
	
	public GameObject FinalNumber; 
	private int LevelCompleted;
	
	public GameObject VLock; 
	
	public GameObject GameManager;
	
	public GameObject MusicHandler;
	private int BigV ;
	private bool Vdisplay ;
	
    private bool working = true;
	
	private int LevelSelected = 1;
	private int totalLevels = 15;
	
// Use this for initialization
void Start () {
		
		Time.timeScale = 1;
		// Two build scenes are left out of the level count, so a build with 17 scenes gives 15
		// selectable levels.
		totalLevels = Application.levelCount - 2;
	
		if(! FinalNumber) {
			FinalNumber = GameObject.Find("FinalNumber");
		}	
		
		if(! MainMenuHolder) {
			MainMenuHolder = GameObject.Find("MainMenuHolder");
		}
		
		if(! LevelSelector) {
			LevelSelector = GameObject.Find("LevelSelector");
		}
		
		if(! OptionsMenu) {
			OptionsMenu = GameObject.Find("OptionsMenu");
		}
		
		
		if(! VLock) {
			VLock = GameObject.Find("VLock");
		}
		
		if(! ShareGame) {
			ShareGame = GameObject.Find("ShareGame");
		}
		// Each prompt is hidden right after lookup, so the object must exist by field or by name,
		// or SetActive throws.
		ShareGame.SetActive(false);
		
		if(! RateGame) {
			RateGame = GameObject.Find("RateGame");
		}
		RateGame.SetActive(false);
		
		
		if(! ShareGameContinued) {
			ShareGameContinued = GameObject.Find("ShareGameContinued");
		}
		ShareGameContinued.SetActive(false);
		
		if(! MusicHandler) {
			MusicHandler = GameObject.Find("MusicHandler");
		}
		
		
		// GameManager is always looked up by name, replacing any Inspector value; if none is
		// found, StartNow is not sent.
		GameManager = GameObject.Find("GameManager");
		
		if(GameManager) {
			GameManager.SendMessage("StartNow", SendMessageOptions.DontRequireReceiver);
		}
		
		
		// Prompts are considered only once RateMe is 9, which StartLevelCompleted sets after at
		// least level 1 is completed.
		if(PlayerPrefs.GetInt("RateMe") == 9) {
			
			Vdisplay = false;
			BigV = PlayerPrefs.GetInt("BigShowBB");
			BigV = BigV+1;
			// BigShowBB counts 1, 2, 3→0; e.g. a stored 2 becomes 3, exceeds 2, resets to 0 and
			// enables a prompt, so one appears on every third Start.
			if(BigV > 2) {
				BigV = 0;
				Vdisplay = true;
			}
			
			PlayerPrefs.SetInt("BigShowBB", BigV);
			PlayerPrefs.Save();
			
			if(Vdisplay) {
				
				
				int TurnRate = PlayerPrefs.GetInt("RateTurn");
				TurnRate = TurnRate+1;
				PlayerPrefs.SetInt("RateTurn", TurnRate);
				PlayerPrefs.Save();
				
				// RateTurn alternates: even turns offer the like/rate prompt unless Rated is 9;
				// odd turns offer sharing unless Everyplay is 99 or Shared is 9.
				if(TurnRate % 2 == 0) {
					
					if(PlayerPrefs.GetInt("Rated") != 9) {
						LetsShare()	;
					} else {
						CheckMainMenuTurn();
					}
					
					
				} else {
					
					if(PlayerPrefs.GetInt("Everyplay") == 99) {
						
						CheckMainMenuTurn();
						
					} else 	if(PlayerPrefs.GetInt("Shared") != 9) {
						ShareNow();
					} else {
					   CheckMainMenuTurn();
					   // Shared is reset to 0 so the next odd turn offers sharing again.
					   PlayerPrefs.SetInt("Shared", 0);
					   PlayerPrefs.Save();
					}
					
				}
				
				
			} else {
				CheckMainMenuTurn();
			}
			
		} else {
		
		   CheckMainMenuTurn();
		}	
		

		
		
	}
	
	
public void SetNotificationV(int Hours) {
	
	if(Hours <= 0) {
		Hours = 1;
	}
}	

public void SetNotification(int minutes) {
	
	if(minutes <= 0) {
		minutes = 15;
	}
}
	
	
public void StartSharing() {
	SetNotification(15);
	DisableRate();
	
	
	Everyplay.ShowSharingModal();
	// Setting Shared to 9 makes the next odd prompt turn skip the share prompt.
	PlayerPrefs.SetInt("Shared", 9);
	PlayerPrefs.Save();
}
	
public void StartRating() {
	SetNotification(10);
	DisableRate();
	Application.OpenURL("market://details?id=com.example.app");
	PlayerPrefs.SetInt("Rated", 9);
	PlayerPrefs.Save();
}	

	
public void LikedGame (){
	
	ShareGame.SetActive(false);
	RateGame.SetActive(true);
	
	Debug.Log("LikedGame");
}	
	
public void DisableRate() {
	
	// Every panel is hidden first, so CheckMainMenuTurn can reopen just the stored one.
	OptionsMenu.SetActive(false);
		
	MainMenuHolder.SetActive(false);
	LevelSelector.SetActive(false);
		
	ShareGame.SetActive(false);
	RateGame.SetActive(false);
	ShareGameContinued.SetActive(false);
	
	CheckMainMenuTurn();
	
}	
	
public void LetsShare(){
	
	OptionsMenu.SetActive(false);
		
	MainMenuHolder.SetActive(false);
	LevelSelector.SetActive(false);
		
	ShareGame.SetActive(true);
}	
	
public void ShareNow(){
	
	OptionsMenu.SetActive(false);
		
	MainMenuHolder.SetActive(false);
	LevelSelector.SetActive(false);
		
	ShareGameContinued.SetActive(true);
}		
	
	
/// <summary>
/// Shows one panel based on MainMenuTurn: 0 opens the main menu, 99 opens options, and any other
/// value opens the level selector.
/// </summary>
void CheckMainMenuTurn(){
		
	    ShareGame.SetActive(false);
	
		
		
		if(PlayerPrefs.HasKey("MainMenuTurn")){
			
					
			int TurnMenu = PlayerPrefs.GetInt("MainMenuTurn");
			
						
			if (TurnMenu == 0) {
				ContinueToMainMenu();
				
			} else {
				
				if(TurnMenu == 99) {
					ContinueToOptionsMenu();
				} else {
					MaintoContinue();
				}
				
			}
			
		} else {
			
		    // A missing key is treated as 0 and saved so later calls take the stored path.
		    ContinueToMainMenu();	
			PlayerPrefs.SetInt("MainMenuTurn", 0);
			PlayerPrefs.Save();
			
		}
		
	}	
	
	
public void ContinueToOptionsMenu() {
		
		LevelSelector.SetActive(false);
		
		MainMenuHolder.SetActive(false);
		OptionsMenu.SetActive(true);
	}
	
	
public void ContinueToMainMenu() {
	
		OptionsMenu.SetActive(false);
		
		
		LevelSelector.SetActive(false);
		MainMenuHolder.SetActive(true);
	}
	
	
	
public void MaintoContinue() {
	
		OptionsMenu.SetActive(false);
		
		MainMenuHolder.SetActive(false);
		LevelSelector.SetActive(true);
	}
	
public void ChangeTurnNow(){
		
		
		//gameObject = instance of target object
		gameObject.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
	
	}
	
public void DoneFadeOut(){
	
		
		guiTexture.texture = null;
		
	}	
	
public void DoneFadeIn() {
		
	    // The panel is switched while the screen is faded in, so the change is hidden before
	    // FadeOut.
	    CheckMainMenuTurn();
		
		gameObject.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
		
		
	}
	
public void PlusLevel(){
		
		LevelSelected = LevelSelected+1;
		// Clamped at the top; e.g. 15 + 1 = 16 becomes 15.
		if(LevelSelected > totalLevels) {
			LevelSelected = totalLevels;
		}
		
		DisplaySelectedLevel();
		
	}
	
public void SubtractLevel(){
	
		LevelSelected = LevelSelected-1;
		if(LevelSelected <= 0) {
			LevelSelected = 1;
		}
		
		DisplaySelectedLevel();
				
	}
	
public void ContinueToPlay() {
		
		
		SaveLevel();
	}
	
public void StartLevel (int LevelSelectedV) {
	
	// Values above totalLevels are capped; zero or negative values pass here and are raised to 1
	// in DisplaySelectedLevel.
	if(LevelSelectedV <= totalLevels) {
	    LevelSelected = LevelSelectedV;
	} else {
		LevelSelected = totalLevels;
	}
	
	SetNotificationV(1);
	
	DisplaySelectedLevel();

	}	
	
public void StartLevelCompleted (int StartLevelCompletedV) {
	
	if(StartLevelCompletedV <= totalLevels) {
		LevelCompleted = StartLevelCompletedV;
		if(LevelCompleted >= 1) {
			PlayerPrefs.SetInt("RateMe", 9);
			PlayerPrefs.Save();
		}
	} else {
		LevelCompleted = totalLevels;
	}
	
	DisplaySelectedLevel();

	}	
	
void DisplaySelectedLevel(){
	
		// VLockV runs before the raise to 1 below, so it sees the uncorrected LevelSelected.
		VLockV();
		if(FinalNumber) {
		   if(LevelSelected <= 0) {
			LevelSelected = 1;
		   }
	       	FinalNumber.SendMessage("ChangeNumber", LevelSelected, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
void VLockV () {
		
		
	// With LevelCompleted 3, levels 1–4 are unlocked and level 5 shows the lock.
	if(LevelSelected > (LevelCompleted+1)) {
			VLock.SetActive(true);
		} else {
			VLock.SetActive(false);
		}
	}
	
void SaveLevel () {
		
		// Acts only for an in-range level: it stops the music fade-in event on MusicHandler and
		// plays its fade-out alongside the screen fade.
		if(LevelSelected <= totalLevels) {
		
		if(GameManager) {
			GameManager.SendMessage("SaveV", LevelSelected, SendMessageOptions.DontRequireReceiver);
		}
		
		
		gameObject.SendMessage("FadeInV", SendMessageOptions.DontRequireReceiver);
		
		
		iTweenEvent.GetEvent(MusicHandler, "FadeInVolume").Stop();
		
		iTweenEvent.GetEvent(MusicHandler, "FadeOutVolume").Play();
		
		
		Debug.Log("Fading to white");
		
		}
		
		
	}
	

}
