/*
 * Calls Explode on the shared Explosion at the first physical collision with an object tagged
 * Explode, then stops reacting, even if no detector was found.
 */
using UnityEngine;

public class OuterExplosionCheck : MonoBehaviour {
	public GameObject ExplsionDetector;
	bool working = true;
	
	void Start () {
		working = true;
		if(!ExplsionDetector)
			ExplsionDetector = GameObject.Find("ExplosionDetector");
	}
	
	void OnCollisionEnter(Collision collision) {
		if(working && collision.transform.tag == "Explode") {
			if(ExplsionDetector) {
				ExplsionDetector.GetComponent<Explosion>().Explode();
			}
			working = false;
		}
	}
}
