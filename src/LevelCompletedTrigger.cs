/*
 * Sends LevelCompletedNow to the car the first time any collider enters this trigger; later
 * entries are ignored.
 */
using UnityEngine;

public class LevelCompletedTrigger : MonoBehaviour {
	public GameObject Car;
	private bool working = true;
	
	void Start () {
		working = true;
		if(!Car)
			Car = GameObject.Find("SUVLevelCar");
	}
	
	void OnTriggerEnter(Collider other) {
		if(working && Car) {
			Car.SendMessage("LevelCompletedNow" , SendMessageOptions.DontRequireReceiver);
			working = false;
		}
	}
}
