/*
 * Runs a ten-step driving tutorial over the level car and its on-screen controls. Start finds
 * every object by name and hides it, then StartTweaks swaps the gameplay menu for the how-to menu,
 * locks the car and shows step one. Each HowToPlaySequence call runs ChangeLabel, which plays the
 * panel's out tween, waits a second, advances SequenceV through SequencerVV and plays the in
 * tween. Label steps keep the car locked, and the step after each one frees it so the player can
 * try that control. Past step ten, play begins and the gates open.
 */
using UnityEngine;
using System.Collections;

public class HowToPlayManager : MonoBehaviour {
	public	GameObject Car;
	
	/// <summary>
	/// Current step: 0 before the first step, 1 to 10 during the tutorial, and above 10 once play
	/// has begun.
	/// </summary>
	private int SequenceV;
	
	public	GameObject BoostLabel;
	public	GameObject FLAGLABEL;
	public	GameObject ForwardLABEL;
	public	GameObject HandbrakeLABEL;
	public	GameObject PauseLabel;
	public	GameObject ReverseLABEL;
	public	GameObject ContinueButtonHowToPlay;
	
	public	GameObject GameplayMenu;
	public	GameObject GameplayMenuHowTo;
	
	public	GameObject OpenGatesAV;
	public	GameObject OpenGatesBV;
	
	/// <summary>
	/// Set by OpenGates. ChangeLabel then waits for the gates before it stops their sound.
	/// </summary>
	private	bool OpeningGates;
	
	public	GameObject Forward;
	public	GameObject Handbrake;
	public	GameObject Pause;
	public	GameObject BoostG;
	public	GameObject Reverse;
	
	public	GameObject useForward;
	public	GameObject useHandbrake;
	public	GameObject useReverse;
	public	GameObject useBoost;
	
	public	GameObject VideoSharingHolder;
	
	/// <summary>
	/// True while an advance may start. HowToPlaySequence clears it, so taps during a change are
	/// ignored.
	/// </summary>
	bool working = true;
	
	void Start () {
		
		SequenceV = 0;
		OpeningGates = false;
		
		// These lookups replace any inspector values. GameplayMenu, GameplayMenuHowTo and
		// VideoSharingHolder are searched for only when left empty.
		Car = GameObject.Find("SUVLevelCar");
			
		BoostLabel = GameObject.Find("BoostLabel");
		FLAGLABEL = GameObject.Find("FLAGLABEL");
		ForwardLABEL = GameObject.Find("ForwardLABEL");
		HandbrakeLABEL = GameObject.Find("HandbrakeLABEL");
		PauseLabel = GameObject.Find("PauseLabel");
		ReverseLABEL = GameObject.Find("ReverseLABEL");
		ContinueButtonHowToPlay = GameObject.Find("ContinueButtonHowToPlay");
		
		useForward = GameObject.Find("useForward");
		useHandbrake = GameObject.Find("useHandbrake");
		useReverse = GameObject.Find("useReverse");
		useBoost = GameObject.Find("useBoost");
		
		Forward = GameObject.Find("AcceleratorVV");
		Handbrake = GameObject.Find("BrakesVV");
		Pause = GameObject.Find("PauseGUIVV");
		Reverse = GameObject.Find("ReverseVV");
		BoostG = GameObject.Find("LightsGUIVV");
		
		if (!GameplayMenu)
			GameplayMenu = GameObject.Find("GameplayMenu");
		if (!GameplayMenuHowTo)
			GameplayMenuHowTo = GameObject.Find("GameplayMenuHowTo");
		
		OpenGatesAV = GameObject.Find("OpenGatesAV");
		OpenGatesBV = GameObject.Find("OpenGatesBV");
		
		if (!VideoSharingHolder)
			VideoSharingHolder = GameObject.Find("VideoSharingHolder");
		
		AllFalse();
		
		StartCoroutine(StartTweaks());
	}

	IEnumerator StartTweaks() {
		
		yield return new WaitForSeconds(0.05f);
		
		if (GameplayMenuHowTo)
			GameplayMenuHowTo.SetActive(true);
			
		if (Car)
			Car.SendMessage("controlsoff",SendMessageOptions.DontRequireReceiver);
		if (GameplayMenu)
			GameplayMenu.SetActive(false);
		
		if (Forward)
			Forward.SetActive(false);
		if (Handbrake)
			Handbrake.SetActive(false);
		if (Pause)
			Pause.SetActive(false);
		if (Reverse)
			Reverse.SetActive(false);
		if (BoostG)
			BoostG.SetActive(false);
		
		if (useForward)
			useForward.SetActive(false);
		if (useHandbrake)
			useHandbrake.SetActive(false);
		if (useReverse)
			useReverse.SetActive(false);
		if (useBoost)
			useBoost.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		// working is still true here, so SequencerVV skips its own Labelin, and Labelin is played
		// on the next line instead.
		SequencerVV();
		Labelin();
		
		StopCoroutine(StartTweaks());
	}
	
	
	/// <summary>
	/// Advances one step unless a change is already running or the tutorial has finished (see
	/// working).
	/// </summary>
	public	void HowToPlaySequence () {
		if (working)
		{
			working = false;
			StartCoroutine(ChangeLabel());
		}
	}
	
	/// <summary>
	/// Both tweens are events on the parent object. The opposite tween is stopped before this one
	/// plays.
	/// </summary>
	void Labelin()
	{
		iTweenEvent.GetEvent(transform.parent.gameObject, "SequenceDectivate").Stop();
		iTweenEvent.GetEvent(transform.parent.gameObject, "SequenceActivate").Play();
	}
	
	void Labelout()
	{
		iTweenEvent.GetEvent(transform.parent.gameObject, "SequenceActivate").Stop();
		iTweenEvent.GetEvent(transform.parent.gameObject, "SequenceDectivate").Play();
	}
	
	/// <summary>
	/// Blanks the screen: every label, control, use hint and this GUITexture is hidden. While
	/// SequenceV is at most 10 it also sends controlsoff, so each step starts with the car locked.
	/// </summary>
	void AllFalse () {
		
		if (BoostLabel)
			BoostLabel.SetActive(false);
		if (FLAGLABEL)
			FLAGLABEL.SetActive(false);
		if (ForwardLABEL)
			ForwardLABEL.SetActive(false);
		if (HandbrakeLABEL)
			HandbrakeLABEL.SetActive(false);
		if (PauseLabel)
			PauseLabel.SetActive(false);
		if (ReverseLABEL)
			ReverseLABEL.SetActive(false);
		if (ContinueButtonHowToPlay)
			ContinueButtonHowToPlay.SetActive(false);
		
		if (Forward)
			Forward.SetActive(false);
		if (Handbrake)
			Handbrake.SetActive(false);
		if (Pause)
			Pause.SetActive(false);
		if (Reverse)
			Reverse.SetActive(false);
		if (BoostG)
			BoostG.SetActive(false);
		
		if (useForward)
			useForward.SetActive(false);
		if (useHandbrake)
			useHandbrake.SetActive(false);
		if (useReverse)
			useReverse.SetActive(false);
		if (useBoost)
			useBoost.SetActive(false);
		
		guiTexture.enabled = false;
		
		if (SequenceV <= 10) 
			if (Car)
				Car.SendMessage("controlsoff",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Needs both gate objects to have been found, with these iTween events, and needs an
	/// AudioSource on OpenGatesAV.
	/// </summary>
	void OpenGates() {
		OpeningGates = true;
		
		iTweenEvent.GetEvent(OpenGatesAV, "OpenGatesA").Play();
		iTweenEvent.GetEvent(OpenGatesBV, "OpenGatesB").Play();
		
		OpenGatesAV.audio.Play();
	}
	
	/// <summary>
	/// AllFalse runs before the increment, so going from 10 to 11 it still sends controlsoff, and
	/// the else branch then sends controlson. A negative step is clamped to 0 first, so the next
	/// step is at least 1.
	/// </summary>
	void SequencerVV () {
		
		AllFalse();
			
		if (SequenceV < 0)
			SequenceV = 0;
		SequenceV = SequenceV + 1;
		if (SequenceV <= 10)
		{
			// Steps 1, 2, 4, 6, 8 and 10 enable this GUITexture and show a label plus the continue
			// button. Steps 3, 5, 7 and 9 leave the texture hidden, show a use hint and send
			// controlson, so the player can try the control just shown.
			switch(SequenceV)
			{
				case 1 :
					guiTexture.enabled = true;
					if (PauseLabel)
						PauseLabel.SetActive(true);
					if (Pause)
						Pause.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 2 :
					guiTexture.enabled = true;
					if (ReverseLABEL)
						ReverseLABEL.SetActive(true);
					if (Reverse)
						Reverse.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 3 :
					if (useReverse)
						useReverse.SetActive(true);
					if (Reverse)
						Reverse.SetActive(true);
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
				break;
				case 4 :
					guiTexture.enabled = true;
					if (HandbrakeLABEL)
						HandbrakeLABEL.SetActive(true);
					if (Handbrake)
						Handbrake.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 5 :
					if (useHandbrake)
						useHandbrake.SetActive(true);
					if (Handbrake)
						Handbrake.SetActive(true);
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
				break;
				case 6 :
					guiTexture.enabled = true;
					if (ForwardLABEL)
						ForwardLABEL.SetActive(true);
					if (Forward)
						Forward.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 7 :
					if (useForward)
						useForward.SetActive(true);
					if (Forward)
						Forward.SetActive(true );
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
				break;
				case 8 :
					guiTexture.enabled = true;
					if (BoostLabel)
						BoostLabel.SetActive(true);
					if (BoostG)
						BoostG.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 9 :
					if (useBoost)
						useBoost.SetActive(true);
					if (BoostG)
						BoostG.SetActive(true);
					if (Car)
						Car.SendMessage("BoostActive",SendMessageOptions.DontRequireReceiver);
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
				break;
				case 10 :
					guiTexture.enabled = true;
					if (FLAGLABEL)
						FLAGLABEL.SetActive(true);
					if (ContinueButtonHowToPlay)
						ContinueButtonHowToPlay.SetActive(true);
				break;
				case 11 :
					AllFalse();
					if (VideoSharingHolder)
						VideoSharingHolder.GetComponent<VideoSharingManager>().StartRecording();
					
					if (GameplayMenuHowTo)
						GameplayMenuHowTo.SetActive(false);
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
					if (GameplayMenu)
						GameplayMenu.SetActive(true);
					if (Car)
						Car.SendMessage("BigTextureDown",SendMessageOptions.DontRequireReceiver);
					OpenGates();
				break;
				default :
					AllFalse();
					if (VideoSharingHolder)
						VideoSharingHolder.GetComponent<VideoSharingManager>().StartRecording();
					
					if (GameplayMenuHowTo)
						GameplayMenuHowTo.SetActive(false);
					if (Car)
						Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
					if (GameplayMenu)
						GameplayMenu.SetActive(true);
					if (Car)
						Car.SendMessage("BigTextureDown",SendMessageOptions.DontRequireReceiver);
					OpenGates();
				break;
			}
			
			// True only when called from ChangeLabel, so the in tween plays here after each tapped
			// advance.
			if (!working) {
				Labelin();
			}			
		} else {
			AllFalse();
			if (VideoSharingHolder)
				VideoSharingHolder.GetComponent<VideoSharingManager>().StartRecording();
			
			if (GameplayMenuHowTo)
				GameplayMenuHowTo.SetActive(false);
			if (Car)
				Car.SendMessage("controlson",SendMessageOptions.DontRequireReceiver);
			if (GameplayMenu)
				GameplayMenu.SetActive(true);
			if (Car)
				Car.SendMessage("BigTextureDown",SendMessageOptions.DontRequireReceiver);
			OpenGates();
		}
	}		
	
	/// <summary>
	/// One advance runs in this order: out tween, a one-second wait, SequencerVV, then working back
	/// to true. If that advance opened the gates, it waits five more seconds, stops the gate sound
	/// and sets working false, after which HowToPlaySequence does nothing.
	/// </summary>
	IEnumerator ChangeLabel () {
		
		if (!working) {
			Labelout();
		}
		
		yield return new WaitForSeconds(1f);
		
		SequencerVV();
		
		working = true;
		
		if (OpeningGates) {
			yield return new WaitForSeconds(5f);
			
			OpenGatesAV.audio.Stop();
			
			OpeningGates = false;
		
			working = false;
		}
		
		StopCoroutine(ChangeLabel());
	}
	
}
