using UnityEngine;

/// <summary>
/// Switches the car's brake and reverse light objects. Braking shows the brake lights, reversing
/// the reverse lights, and releasing the controls puts both out.
/// </summary>
public class BrakeLights : MonoBehaviour {
	
	public GameObject BrakeLightsV;
	public GameObject RevLightsV;
	
	public void BrakesOn () {
		LightsV(true, false);
	}
	
	public void RevLightsOn () {
		LightsV(false, true);
	}
	
	public void RevLightsOff () {
		LightsV(false, false);
	}
	
	void LightsV (bool brakes, bool reverse) {
		if (BrakeLightsV)
			BrakeLightsV.SetActive(brakes);
		if (RevLightsV)
			RevLightsV.SetActive(reverse);
	}
}
