/*
 * Drives a Vehicle2D from on-screen touch zones and editor keys, and handles pause, boost, skid
 * marks and level completion. LateUpdate reads input into pressed flags, and the next Update
 * passes them to controlSystem, which steps the gear state and sets the throttle handed to
 * SetTorque. The working flag gates input and driving, Mute stops driving during a pause, and
 * PauseBool with PauseTime keeps pause toggles 0.5 s apart in unscaled time. Skid trails are four
 * TrailRenderers that AddSkidmarks lengthens and RemoveSkidmarks detaches and replaces. Start must
 * run first, since it turns touch zones into pixels and finds scene objects by name.
 */
using UnityEngine;
using System.Collections;

public class iosVehicleControls : MonoBehaviour {
	/// <summary>
	/// Ranges from -1 to 1. controlSystem overwrites it only at gears 0, 5 and 10 or on release, so
	/// in gears 2 to 4 and 6 to 9 the last value carries over to SetTorque.
	/// </summary>
	float throttle;//Accelerator
	float MyTime;
	int gear;
	public Vehicle2D vehicleA{
		get{
			if (_vehicle == null) {
				_vehicle = GetComponent<Vehicle2D>();
			}
			return _vehicle;		}
	}
	public BrakeLights LightsV{//Brake lights
		get{
			if (_Lights == null) {
				_Lights = GetComponent<BrakeLights>();
			}
			return _Lights;		}
	}
	
	private Vehicle2D vehicle
	{
		get{
			return GetComponent<Vehicle2D>();
		}
	}
	
	/// <summary>
	/// Only this first wheel decides whether the car is on the ground, so the vehicle needs at
	/// least one wheel.
	/// </summary>
	private Wheel2D wheel
	{
		get{
			return vehicle.parts.wheels[0];
		}
	}
	
	private Vehicle2D _vehicle;
	private BrakeLights _Lights;
	
	bool HandbrakePressed;
	bool ReversePressed;
	
	bool ForwardPressed;
	
	/// <summary>
	/// AddSkidmarks raises NewPress for each trail pair not yet marking, and it switches trails on
	/// only while NewPress differs from OldPress.
	/// </summary>
	int OldPress;
	int NewPress;
	bool LightsBool = false;//If the boost can be done

	
	/// <summary>
	/// F covers the front pair, started when rolling backward, and R covers the rear pair, started
	/// when moving forward. RemoveSkidmarks replaces only the pairs whose flag is set.
	/// </summary>
	bool leavingSkidTrailF = false;
	bool leavingSkidTrailR = false;

	float CarSpeed;
	bool CarOnGround = true;
	
	public Transform skidTrailPrefab;//To activate the skidmarks
	/// <summary>
	/// Static, so every instance shares one root object. Finished trails are moved under it so they
	/// stop following the wheels.
	/// </summary>
	public static Transform skidTrailsDetachedParent;
	public Transform SkidPositionFR;
	public Transform SkidPositionFL;
	public Transform SkidPositionRR;
	public Transform SkidPositionRL;
	public Transform skidTrailFR;
	public Transform skidTrailFL;
	public Transform skidTrailRR;
	public Transform skidTrailRL;
	TrailRenderer skidTrailFRT;
	TrailRenderer skidTrailFLT;
	TrailRenderer skidTrailRRT;
	TrailRenderer skidTrailRLT;

	bool Mute;//For when the game is paused
	float PauseTime;
	
	/// <summary>
	/// Set as percentages of the screen, then turned into pixels in place by Start: 20 on a
	/// 1024-wide screen becomes 204.8.
	/// </summary>
	public float TouchwidthStartF;//X Axis
	public float TouchwidthEndF;
	public float TouchwidthStartB;
	public float TouchwidthEndB;
	public float TouchwidthStartR;
	public float TouchwidthEndR;
	public float TouchwidthStartP;
	public float TouchwidthEndP;
	public float TouchwidthStartL;
	public float TouchwidthEndL;

	public float TouchHeightStart;//Y AXIS
	public float TouchHeightEnd;
	public float TouchHeightStartB;
	public float TouchHeightEndB;

	float TX;//For touches if needed
	float TY;

	public GUITexture Brakes;//Reference to the buttons
	public GUITexture Accel;
	public GUITexture Rev;
	public GUITexture PauseGUI;
	public GUITexture LightsGUI;

	/// <summary>
	/// PauseME sets isPausedV to the wanted state, and PausedVPressed makes Update call
	/// CheckPaused, which applies that state to menus, audio and time scale.
	/// </summary>
	bool isPausedV = false;//If it is Paused the game
	bool PausedVPressed = false;
	Vector3 PauseLocation;
		
	public GameObject PauseMenu;
	public GameObject LevelCompletedMenu;
	public GameObject GameplayMenu;
	public GameObject EngineBoost;
	
	public AudioSource GuiAudio;
	public AudioSource LevelCompletedAudio;
	public AudioSource SkidAudio;
	public AudioSource BoostActivated;
	public AudioSource BoostOpen;
	bool SkidBool = false;//If it is playing Skid already
	public AudioSource BoostDeactivedAudio;

	public Color TextureColor = new Color(0.5f, 0.5f, 0.5f, 0.29f);//The button Textures
	public Color TextureDownColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	/// <summary>
	/// Odd means running and even means paused. Starting from 1, the first PauseME makes it 2 and
	/// pauses, and the second makes it 3 and resumes.
	/// </summary>
	int PauseNumber = 1;//To know if the user has paused the game before
	/// <summary>
	/// PauseME clears it and LateUpdate sets it again 0.5 s later, so repeated taps within that
	/// time are ignored.
	/// </summary>
	bool PauseBool = true;//If the game has to pause or not

	bool working;//For when there is a Race completed

	public GameObject GameManager;//To check if the player passed a Level
	public GameObject VideoSharingHolder;//To control the recreation of the game

	int MyTouchCount;
	Touch touch;
	
	void Start () {
		
		isPausedV=false;
		PausedVPressed = false;
		
		working = true;
		LightsBool=false;//No boosts left
		MyTouchCount = 0;
		
		Mute = false;
		
		PauseNumber = 1;
		PauseTime = Time.unscaledTime;
		PauseBool = true;
		// Pause lowers the time scale to 0.0009, so it is set back to 1 when this component
		// starts.
		Time.timeScale = 1f;
		
		ALLSettings();
		
		TouchwidthStartF *= Screen.width / 100f;
		TouchwidthEndF *= Screen.width / 100f;
		
		TouchwidthStartR *= Screen.width / 100f;
		TouchwidthEndR *= Screen.width / 100f;

		TouchwidthStartB *= Screen.width / 100f;
		TouchwidthEndB *= Screen.width / 100f;
		
		TouchwidthStartP *= Screen.width / 100f;
		TouchwidthEndP *= Screen.width / 100f;
		
		TouchwidthStartL *= Screen.width / 100f;
		TouchwidthEndL *= Screen.width / 100f;
		
		TouchHeightStart *= Screen.height / 100f;
		TouchHeightEnd *= Screen.height / 100f;
		
		TouchHeightStartB *= Screen.height / 100f;
		TouchHeightEndB *= Screen.height / 100f;
	
		// Each name looked up here and below has to exist in the scene, or reading audio or
		// guiTexture from the null result throws.
		GuiAudio = GameObject.Find("ButtonAudioA").audio;
		BoostDeactivedAudio = GameObject.Find("airlock_door_close").audio;
		LevelCompletedAudio = GameObject.Find("LevelCompletedAudio").audio;
		BoostActivated = GameObject.Find("BoostActivated").audio;
		BoostOpen = GameObject.Find("BoostOpen").audio;
		SkidAudio = GameObject.Find("Skid").audio;
		SkidBool = false;
	
		Brakes = GameObject.Find("Brakes").guiTexture;
		Accel = GameObject.Find("Accelerator").guiTexture;
		Rev = GameObject.Find("Reverse").guiTexture;
		PauseGUI = GameObject.Find("PauseGUI").guiTexture;
	
		PauseMenu = GameObject.Find("PauseMenu");
		// GameObject.Find skips inactive objects, so menus and EngineBoost are found while active
		// and hidden afterwards.
		PauseMenu.SetActive(false);
		
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!GameManager) {
			GameManager = GameObject.Find("GameManager");
		}
		
		if(!VideoSharingHolder) {
			VideoSharingHolder = GameObject.Find("VideoSharingHolder");
		}
		
		LevelCompletedMenu = GameObject.Find("LevelCompletedMenu");
		LevelCompletedMenu.SetActive(false);
		
		LightsGUI = GameObject.Find("LightsGUI").guiTexture;
		
		GameplayMenu = GameObject.Find("GameplayMenu");
	
		HandbrakePressed = false;//No brakes by default
		ForwardPressed = false;
		ReversePressed = false;
		
		leavingSkidTrailF = false;
		leavingSkidTrailR = false;

		OldPress=0;
		NewPress=0;
		
		if(skidTrailsDetachedParent == null){
			skidTrailsDetachedParent = new GameObject("SkidTrailsDetached").transform;
		}
		
		// Each trail starts with time 0, so it draws nothing until AddSkidmarks raises its time to
		// 60.
		skidTrailFR = Instantiate(skidTrailPrefab)as Transform;//To track the skid
		skidTrailFR.transform.parent = SkidPositionFR;
		skidTrailFR.transform.position = SkidPositionFR.position;
		skidTrailFRT = skidTrailFR.gameObject.GetComponent<TrailRenderer>();
		skidTrailFRT.time = 0;
		
		skidTrailFL = Instantiate(skidTrailPrefab)as Transform;
		skidTrailFL.transform.parent = SkidPositionFL;
		skidTrailFL.transform.position = SkidPositionFL.position;
		skidTrailFLT = skidTrailFL.gameObject.GetComponent<TrailRenderer>();
		skidTrailFLT.time = 0;
		
		skidTrailRR = Instantiate(skidTrailPrefab)as Transform;
		skidTrailRR.transform.parent = SkidPositionRR;
		skidTrailRR.transform.position = SkidPositionRR.position;
		skidTrailRRT = skidTrailRR.gameObject.GetComponent<TrailRenderer>();
		skidTrailRRT.time = 0;
		
		skidTrailRL = Instantiate(skidTrailPrefab)as Transform;
		skidTrailRL.transform.parent = SkidPositionRL;
		skidTrailRL.transform.position = SkidPositionRL.position;
		skidTrailRLT = skidTrailRL.gameObject.GetComponent<TrailRenderer>();
		skidTrailRLT.time = 0;
		
		// gear is a state from 0 to 10. 5 brakes, 0 drives in reverse, 10 drives forward, and 1
		// means released with no input.
		gear=5;//Start car not moving
		throttle=0;
		
		MyTime = Time.unscaledTime;
		
		EngineBoost = GameObject.Find("EngineBoost");
		
		EngineBoost.SetActive(false);//Boost not active

		vehicleA.SetPower(0);//No car speed by default
	}

	void LateUpdate(){//Connect to the game
		// LateUpdate runs after Update, so flags set here are acted on by the next frame's Update.
		if(working) {
			iOSMovement();
			EditorMovement();
		}
		
		MyTime = Time.unscaledTime;
		// While PauseBool is true, PauseTime follows the clock, so the wait counts from the last
		// frame before the press. With that frame at 9.98 s, pause works again at 10.48 s, even
		// while the time scale is 0.0009.
		if(PauseBool==false){
			if(MyTime-PauseTime >= 0.5f){
				PauseBool=true;
			}
		}else{
			PauseTime = MyTime;
		}
	}
	
	void Update () {
		if(working) {
			// Mute is true while paused, so driving stops but CheckPaused below still runs and can
			// finish a resume.
			if(Mute==false){
				controlSystem();
				vehicleA.SetTorque(throttle);
				audio.pitch = 0.4f + Mathf.Abs(CarSpeed)/7f;
			}
			if(PausedVPressed) {
				CheckPaused();
			}
		} else {
			//To stop the car
			throttle=0;
			vehicleA.SetTorque(throttle);
			vehicleA.StepOnBrake();
		}
	}

	void controlSystem()
	{
		CarSpeed = vehicleA.speed;
		CarOnGround = wheel.OnGround();
		
		// Handbrake wins over reverse and forward when several are held. It walks gear one step
		// per frame back toward 5.
		if (HandbrakePressed==true){
			// Handbrake skids need a speed above 2 in either direction and ground contact;
			// anything slower removes the marks.
			if (CarSpeed>2 || CarSpeed<-2){
				if (CarOnGround) {
					AddSkidmarks();
				}
			}else{
				RemoveSkidmarks();
			}
			// From gear 10 the handbrake reaches the braking gear after five frames, and until
			// then throttle keeps whatever it held.
			if(gear>5){
				gear--;
			}
			if(gear<5){
				gear++;
			}
		}
		else if(ReversePressed==true)
		{
			// Reverse only marks skids while the car still moves forward faster than 5. gear snaps
			// to 5, then steps down to 0, so reverse torque starts after 5 frames of braking.
			if(CarSpeed>5){
				if(CarOnGround) {
					AddSkidmarks();
				}
			}else{
				RemoveSkidmarks();
			}
			if(gear>5){
				gear=5;
			}
			gear--;
			if(gear<=0){
				gear=0;
			}
		}
		else if(ForwardPressed==true)
		{
			// Forward mirrors reverse. It marks skids only while rolling backward faster than 5,
			// and steps gear from 5 up to 10.
			if(CarSpeed<-5){
				if(CarOnGround) {
					AddSkidmarks();
				}
			}else{
				RemoveSkidmarks();
			}
			if(gear<5){
				gear=5;
			}
			gear++;
			if(gear>=10){
				gear=10;
			}
		}
		else
		{
			//ReleaseWheels of Car
			if (gear!=1){
				LightsV.RevLightsOff();
				vehicleA.ReleaseWheels();
				RemoveSkidmarks();
			}
			//Speed of car to 0
			throttle=0;
			// From 1, the next reverse frame steps straight to 0 and the next forward frame jumps
			// to 6, so starting from release skips the braking gear 5.
			gear=1;
		}
		// The tests on gear come after the branches, so throttle for this frame is the value
		// Update then passes to SetTorque.
		if (gear==5) {
			throttle=0;//Speed of car to 0
			LightsV.BrakesOn();//Brakes Lights on!
			vehicleA.StepOnBrake();//Enforce Brakes
			// This restarts the skid sound while AddSkidmarks has it flagged; RemoveSkidmarks
			// clears the flag and pauses the sound.
			if(SkidBool==true && SkidAudio.isPlaying==false) {
				SkidAudio.Play();
			}
		} 
		if (gear==0) {
			throttle=-1;//Speed of car negative
			LightsV.RevLightsOn();//On Car lights, Reverse Lights on.
			if(SkidBool==true && SkidAudio.isPlaying==false) {
				SkidAudio.Play();
			}
		} 
		if (gear==10) {
			throttle=1;//Speed of car positive
			if(SkidBool==true && SkidAudio.isPlaying==false) {
				SkidAudio.Play();
			}
		}
	}

	void AudioME()
	{
		if(Mute==false){
			audio.pitch = 0.4f + Mathf.Abs(CarSpeed)/7f;
		}
	}

	public void AddSkidmarks()
	{
		// The block below runs only when at least one pair was off at entry. Once both flags are
		// true, NewPress equals OldPress and the call does nothing.
		if (leavingSkidTrailF == false)
		{
			NewPress=NewPress+1;
		}
		if (leavingSkidTrailR == false)
		{
			NewPress=NewPress+1;
		}
		if (OldPress!=NewPress){
			if(CarSpeed > 2)
			{
				skidTrailRLT.time = 60;
				skidTrailRRT.time = 60;
				if(SkidBool==false) {
					SkidBool=true;
				}
				// Skid pitch grows with speed: at 20 it is 0.5 + 20/40 = 1.0.
				SkidAudio.pitch = 0.5f + Mathf.Abs(CarSpeed)/40f;
				leavingSkidTrailR = true;
			}
			if(CarSpeed < -2)
			{
				skidTrailFRT.time = 60;
				skidTrailFLT.time = 60;
				if(SkidBool==false) {
					SkidBool=true;
				}
				SkidAudio.pitch = 0.5f + Mathf.Abs(CarSpeed)/40f;
				leavingSkidTrailF = true;
			}
			OldPress = NewPress;
		}
	}
	
	public void RemoveSkidmarks() {
		// For each marking pair, the sound pauses and the current trails move under the shared
		// parent. They are destroyed after 65 s, past their 60 s trail time, and fresh zero-time
		// trails replace them on the wheels.
		if(leavingSkidTrailR) {
			if(SkidAudio.isPlaying) {
				SkidAudio.Pause();
			}
			if(skidTrailRR)
			{
				skidTrailRR.transform.parent = skidTrailsDetachedParent;
				Destroy(skidTrailRR.gameObject, 65);
			}
			if(skidTrailRL)
			{
				skidTrailRL.transform.parent = skidTrailsDetachedParent;
				Destroy(skidTrailRL.gameObject, 65);
			}
			skidTrailRR = Instantiate(skidTrailPrefab)as Transform;
			skidTrailRR.transform.parent = SkidPositionRR;
			skidTrailRR.transform.position = SkidPositionRR.position;
			skidTrailRRT = skidTrailRR.gameObject.GetComponent<TrailRenderer>();
			skidTrailRRT.time = 0;
			
			skidTrailRL = Instantiate(skidTrailPrefab)as Transform;
			skidTrailRL.transform.parent = SkidPositionRL;
			skidTrailRL.transform.position = SkidPositionRL.position;
			skidTrailRLT = skidTrailRL.gameObject.GetComponent<TrailRenderer>();
			skidTrailRLT.time = 0;
			leavingSkidTrailR = false;
		}
		if(leavingSkidTrailF) {
			if(SkidAudio.isPlaying) {
				SkidAudio.Pause();
			}
			if(skidTrailFR)
			{
				skidTrailFR.transform.parent = skidTrailsDetachedParent;
				Destroy(skidTrailFR.gameObject, 65);
			}
			if(skidTrailFL)
			{
				skidTrailFL.transform.parent = skidTrailsDetachedParent;
				Destroy(skidTrailFL.gameObject, 65);
			}
			skidTrailFR = Instantiate(skidTrailPrefab)as Transform;
			skidTrailFR.transform.parent = SkidPositionFR;
			skidTrailFR.transform.position = SkidPositionFR.position;
			skidTrailFRT = skidTrailFR.gameObject.GetComponent<TrailRenderer>();
			skidTrailFRT.time = 0;
			
			skidTrailFL = Instantiate(skidTrailPrefab)as Transform;
			skidTrailFL.transform.parent = SkidPositionFL;
			skidTrailFL.transform.position = SkidPositionFL.position;
			skidTrailFLT = skidTrailFL.gameObject.GetComponent<TrailRenderer>();
			skidTrailFLT.time = 0;
			leavingSkidTrailF = false;
		}
			
		// Cleared on every call, even when no pair was marking, so controlSystem stops restarting
		// the skid sound.
		SkidBool=false;
	}
	
	void iOSMovement(){
		
		MyTouchCount = Input.touchCount;//Number of Touches on the screen
		
		if(MyTouchCount>0){

			// Every touch is tested against the pixel zones from Start with strict bounds, so a
			// touch exactly on an edge hits no zone.
			for(int a=0; a<MyTouchCount; a++){//All of the touches on the screen
		
				touch = Input.GetTouch(a);
		
				
				
				TX = touch.position.x;//To know if the touch is what we are looking for
				TY = touch.position.y;
				
				
				if(Mute==false){
					if(TY>TouchHeightStart && TY<TouchHeightEnd){//Controller Area
						
						// Touches in the Stationary phase match no case here, so a flag set on
						// Began stays set until a touch ends inside the same zone.
						if(TX>TouchwidthStartF && TX<TouchwidthEndF){//Forward
							// Touching a pedal clears the handbrake flag, which otherwise outranks
							// both pedals in controlSystem.
							if(touch.phase == TouchPhase.Began) {
								throttle=1;
								Accel.color = TextureDownColor;
								ForwardPressed = true;
								HandbrakePressed = false;
							}
							if(touch.phase == TouchPhase.Moved) {
								throttle=1;
								Accel.color = TextureDownColor;
								ForwardPressed = true;
							}
							if(touch.phase == TouchPhase.Ended) {
								throttle=0;
								Accel.color = TextureColor;
								ForwardPressed = false;
								HandbrakePressed = false;
							}
						}
						
						if(TX>TouchwidthStartR && TX<TouchwidthEndR){//Reverse
							if(touch.phase == TouchPhase.Began) {
								throttle=-1;
								Rev.color = TextureDownColor;
								ReversePressed = true;
								HandbrakePressed = false;
							}
							if(touch.phase == TouchPhase.Moved) {
								throttle=-1;
								Rev.color = TextureDownColor;
								ReversePressed = true;
							}
							if(touch.phase == TouchPhase.Ended) {
								throttle=0;
								Rev.color = TextureColor;
								ReversePressed = false;
								HandbrakePressed = false;
							}
						}
						
						if(TX>TouchwidthStartB && TX<TouchwidthEndB){//Brakes
							if(touch.phase == TouchPhase.Began) {
								Brakes.color = TextureDownColor;
								throttle=0;//No acceleration
								HandbrakePressed = true;
							}
							if(touch.phase == TouchPhase.Moved) {
								Brakes.color = TextureDownColor;
								HandbrakePressed = true;
							}
							if(touch.phase == TouchPhase.Ended) {
								Brakes.color = TextureColor;
								HandbrakePressed = false;
							}
						}
					}
					if(TY>TouchHeightStartB && TY<TouchHeightEndB){//Controller Area Pause
						if(TX>TouchwidthStartP && TX<TouchwidthEndP){//Pause
							if(touch.phase == TouchPhase.Began) {
								PauseGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Moved) {
								PauseGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Ended) {
								PauseGUI.color = TextureColor;
								// Ignored during the 0.5 s wait that PauseME starts.
								if(PauseBool) {
									PauseME();
								}
							}
						}
						if(TX>TouchwidthStartL && TX<TouchwidthEndL){//Boost
							if(touch.phase == TouchPhase.Began) {
								LightsGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Moved) {
								LightsGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Ended) {
								LightsGUI.color = TextureColor;
								if(LightsBool){
									LightsME();
								}else{
									BoostDeactivedAudio.Play();
								}
							}
						}
					}
				}else{//For when is Paused
					if(TY>TouchHeightStartB && TY<TouchHeightEndB){//Controller Area Pause
						if(TX>TouchwidthStartP && TX<TouchwidthEndP){//Pause
							if(touch.phase == TouchPhase.Began) {
								PauseGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Moved) {
								PauseGUI.color = TextureDownColor;
							}
							if(touch.phase == TouchPhase.Ended) {
								PauseGUI.color = TextureColor;
								if(PauseBool) {
									PauseME();
								}
							}
						}
					}
				}
			}
		}
	}
	
	public void PauseME()
	{
		PauseBool=false;
		
		PauseNumber = PauseNumber + 1;
		
		if (PauseNumber % 2 == 0){	
			Everyplay.PauseRecording();
			PausedVPressed=true;
			isPausedV = true;
			
			GuiAudio.Play();
			
			// CheckPaused pins the car to this position on every Update until the resume
			// completes.
			PauseLocation = transform.position;
			}
		else{	
			// isPausedV goes false but PausedVPressed stays true, so the next Update's CheckPaused
			// runs its resume half and then clears the flag.
			Everyplay.ResumeRecording();
			Time.timeScale=1f;
			isPausedV=false;
				
			GuiAudio.Play();
			}
	}
	
	void CheckPaused() {
		// Runs on every Update from a pause until the resume is complete, holding the car where it
		// was paused.
		transform.position = PauseLocation;
		if(isPausedV) {
			GameplayMenu.SetActive(false);
			PauseMenu.SetActive(true);
			audio.Pause();
			SkidAudio.Pause();
			Mute = true;
			// Time is slowed to 0.0009 rather than stopped; the pause wait in LateUpdate uses
			// unscaled time and is unaffected.
			Time.timeScale = 0.0009f;
		}else{
			Time.timeScale = 1f;
			PauseMenu.SetActive(false);
			GameplayMenu.SetActive(true);
			Mute = false;
			audio.Play();
			PausedVPressed=false;
		}
	}
	
	public void PauseMEV()
	{
		// Resumes without going through PauseME. If a pause is active, CheckPaused finishes the
		// resume, and PauseNumber back at 1 makes the next PauseME pause again.
		Time.timeScale=1f;
		isPausedV=false;
		GuiAudio.Play();
		
		PauseBool=false;
		PauseNumber=1;
		
		GuiAudio.Play();
	}
	
	public void LightsME()
	{
		// LightsBool is cleared first, so a second tap during the boost plays only the deactivated
		// sound.
		LightsBool=false;
		vehicleA.SetPower(1100);
		
		EngineBoost.SetActive(true);
		
		BoostActivated.Play();
		
		// Power is raised to 1100 and set back to 0 by BoostDeactive when the boost ends.
		StartCoroutine("BoostDeactive",3f);
	}
	
	/// <summary>
	/// Started by name from LightsME. WaitForSeconds counts scaled time, so a pause at scale 0.0009
	/// stretches the boost.
	/// </summary>
	IEnumerator BoostDeactive(float TimeLeft)
	{
		yield return new WaitForSeconds(TimeLeft);
			
		EngineBoost.SetActive(false);
		vehicleA.SetPower(0);
		
		BoostOpen.Stop();
		BoostDeactivedAudio.Play();
		if(GameplayMenu.activeSelf) {
			iTweenEvent.GetEvent(LightsGUI.gameObject, "DeactivateStart").Stop();
			iTweenEvent.GetEvent(LightsGUI.gameObject, "Activate").Stop();
			iTweenEvent.GetEvent(LightsGUI.gameObject, "Deactivate").Play();
		}
	} 
	
	/// <summary>
	/// Rearms the boost: stops the deactivated sound, plays the open sound and lets the next boost
	/// tap call LightsME.
	/// </summary>
	public void BoostActive()
	{
		BoostDeactivedAudio.Stop();
		BoostOpen.Play();
		
		LightsBool=true;
		if(GameplayMenu.activeSelf) {
			iTweenEvent.GetEvent(LightsGUI.gameObject, "DeactivateStart").Stop();
			iTweenEvent.GetEvent(LightsGUI.gameObject, "Deactivate").Stop();
			iTweenEvent.GetEvent(LightsGUI.gameObject, "Activate").Play();
		}
	}
	
	public void BigTextureDown()
	{
		//Default Texture
		LightsGUI.color = TextureColor;
		PauseGUI.color = TextureColor;
		Brakes.color = TextureColor;
		Rev.color = TextureColor;
		Accel.color = TextureColor;
	}
	
	public void controlsoff() {
		working=false;
	}
	
	public void controlson() {
		working=true;
	}
	
	public void LevelCompletedNow() {
		//For when the Game level is completed
		
		if(GameplayMenu)
		{
			GameplayMenu.SetActive(false);
		}
		
		throttle=0;
		// gear = 5 leaves the brake state set, but Update now takes the controls-off path because
		// working is false.
		gear=5;
		
		
		ReversePressed = false;
		
		working = false;
		audio.Pause();
		SkidAudio.Pause();
		
		LevelCompletedMenu.SetActive(true);
		
		if(LevelCompletedAudio.isPlaying==false)
		{
		LevelCompletedAudio.Play();
		}
		
		// Sends GameComplete to every component on this object and its children, with no error if
		// none handles it.
		gameObject.BroadcastMessage("GameComplete", SendMessageOptions.DontRequireReceiver);
		
		//Game Manager
		if(GameManager)
		{
			GameManager.SendMessage("LevelCompletedNow", 10, SendMessageOptions.DontRequireReceiver);
		}
		
		if(VideoSharingHolder) {
			// Throws if the holder has no VideoSharingManager, since GetComponent then returns
			// null.
			VideoSharingHolder.GetComponent<VideoSharingManager>().StopRecording();
		}
	}
	
	void EditorMovement() {
		// The keys set the same flags as the touch zones. W and S leave throttle alone, so only
		// controlSystem's gear steps set it.
		if(Input.GetKeyDown(KeyCode.W)){
			Accel.color = TextureDownColor;
			ForwardPressed = true;
		}
		if(Input.GetKeyUp(KeyCode.W)){
			Accel.color = TextureColor;
			ForwardPressed = false;
		}
		
		if(Input.GetKeyDown(KeyCode.S)){
			Rev.color = TextureDownColor;
			ReversePressed=true;
		}
		if(Input.GetKeyUp(KeyCode.S)){
			Rev.color = TextureColor;
			ReversePressed=false;
		}
		
		if(Input.GetKeyDown(KeyCode.L)){
			if(LightsBool) {
				LightsME();
			}else{
				BoostDeactivedAudio.Play();
			}
		}
		
		if(Input.GetKeyDown(KeyCode.P)){
			if(PauseBool){
				PauseME();
			}
		}
				
		if(Input.GetKeyDown(KeyCode.Space)) {
			Brakes.color = TextureDownColor;
			HandbrakePressed=true;
		}
		if(Input.GetKeyUp(KeyCode.Space)) {
			Brakes.color = TextureColor;
			HandbrakePressed=false;
		}
	}
	
	/// <summary>
	/// Start calls this once. Each loop writes one setting to every wheel, replacing the values set
	/// on the components.
	/// </summary>
	void ALLSettings() {
		//Here we can play with the car speed
		//This way we can guarante that all the vehicles that use this script will be very similar in control to be more fair
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.size = 1.2f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.mass = 8f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.tenacity = 2.5f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.suspension.maximumForce = 1.0f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.suspension.Limit = 0.01f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.suspension.Spring = 100f;
		}
		foreach (Wheel2D wheel in vehicle.parts.wheels){
			wheel.suspension.Damper = 1f;
		}
		
		vehicle.mass = 20.8f;
		vehicle.drag = 0.9f;
		vehicle.angularDrag = 0.2f;
		vehicle.tiltPower = 0f;
		vehicle.torque = 50f;
		vehicle.maxSpeed = 55f;
		vehicle.maxWheelsRotationSpeed = 100f;
		
	}
}
