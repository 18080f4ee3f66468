/*
 * Makes the camera trail a target from a fixed world-space offset, raised by YFL and shifted along
 * z by ZFL, while facing it; Awake also applies global quality settings.
 */
using UnityEngine;

public class CameraiOS : MonoBehaviour {
	private float input = 0.0f;
	public GameObject target;
	private Vector3 offsetPosition = Vector3.zero;
	private Vector3 wantedPosition = Vector3.zero;
	
	public float YFL = 7.0f;
	public float ZFL = -7.9f;
	private float SpeedCam = 2.0f;
	
	void Awake() {
		SettingsV();
	}
	
	void Start () {
		if(!target)
			target = GameObject.Find("SUVLevelCar");
		if(!target)
			Debug.LogError("No Camera Target");
		camera.targetTexture = null;
	}
	
	void SettingsV() {
		QualitySettings.pixelLightCount = 0;
		QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		QualitySettings.antiAliasing = 2;
		QualitySettings.blendWeights = BlendWeights.OneBone;
		QualitySettings.lodBias = 1.0f;
		QualitySettings.particleRaycastBudget = 32;
		QualitySettings.vSyncCount = 0;
	}
	
	void Update () {
		// Moves a deltaTime*SpeedCam fraction of the remaining gap toward the position computed on
		// the previous frame; at 60 fps that is about 3% per frame.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime*SpeedCam);
		offsetPosition = target.transform.position;
		offsetPosition.y += YFL;
		offsetPosition.z += ZFL;
		wantedPosition = offsetPosition;
		transform.LookAt(target.transform, Vector3.up);
	}
}
