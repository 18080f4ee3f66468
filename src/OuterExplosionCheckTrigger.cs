/*
 * Works like the collision check but for trigger volumes: the first entering collider tagged
 * Explode calls Explode on the detector, then this component disarms.
 */
using UnityEngine;

public class OuterExplosionCheckTrigger : MonoBehaviour {
	public GameObject ExplsionDetector;
	bool working = true;
	
	void Start () {
		working = true;
		if(!ExplsionDetector)
			ExplsionDetector = GameObject.Find("ExplosionDetector");
	}
	
	void OnTriggerEnter(Collider other) {
		if(working && other.transform.tag == "Explode") {
			if(ExplsionDetector) {
				ExplsionDetector.GetComponent<Explosion>().Explode();
			}
			working = false;
		}
	}
}
