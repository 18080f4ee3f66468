/*
 * Ends the run when the car enters a trigger, falls below depthLimit, or another script calls
 * Explode. Explode fires the detonator, hides the car and the gameplay menu, stops recording and
 * shows the game-over menu. The working flag lets this happen at most once, and GameComplete
 * clears it so a finished level cannot explode.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public GameObject Car;
	public GameObject DetonatorG;
	private Detonator DetonatorV;
	private Transform DetonatorB;
	public GameObject GameOverMenu;
	private Transform carDepth;
	public GameObject VideoSharingHolder;
	public GameObject GameplayMenu;
	public float depthLimit = -200.0f;
	private bool working = true;
	
	void Start () {
		working = true;
		if(!Car)
			Car = GameObject.Find("SUVLevelCar");
		if(!DetonatorG) {
			DetonatorG = GameObject.Find("Detonator-Base");
		}
		if(DetonatorG) {
			DetonatorV = DetonatorG.GetComponent<Detonator>();
			DetonatorB = DetonatorG.transform;
			DetonatorG.GetComponent<Detonator>().SetupExplodeNow();
		}
		if(!GameOverMenu)
			GameOverMenu = GameObject.Find("GameOverMenu");
		if(GameOverMenu)
			GameOverMenu.SetActive(false);
		if(!VideoSharingHolder)
			VideoSharingHolder = GameObject.Find("VideoSharingHolder");
		if(!GameplayMenu)
			GameplayMenu = GameObject.Find("GameplayMenu");
		carDepth = Car.transform;
		// Checks the car's depth every 1.5 s; with depthLimit -200, a car at y -250 is caught at
		// the next tick.
		InvokeRepeating ( "DepthTest" , 1.5f , 1.5f );
	}
	
	void OnTriggerEnter(Collider other) {
		if(working && other.tag != "GameController") {
			Explode();
		}
	}
	
	public void Explode() {
		if(working) {
			if(DetonatorG) {
				// Detaching first keeps the detonator active if it sat under the car, which is
				// deactivated next.
				DetonatorG.transform.parent = null;
				DetonatorG.GetComponent<Detonator>().ExplodeNow();
			}
			if(Car) {
				Car.SetActive(false);
			}
			
			if(GameplayMenu) {
				GameplayMenu.SetActive(false);
			}
			if(VideoSharingHolder) {
				VideoSharingHolder.GetComponent<VideoSharingManager>().StopRecordingGameOver();
			}
			if(GameOverMenu) {
				GameOverMenu.SetActive(true);
			}
			working = false;
		}
	}
	
	public void GameComplete() {
		working = false;
	}
	
	void DepthTest() {
		if(working) {
			if(carDepth.position.y < depthLimit) {
				Explode();
			}
		}
	}
}
