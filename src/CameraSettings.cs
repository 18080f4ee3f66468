/*
 * Sets fixed quality settings on wake, then on Start makes the camera draw straight to the screen
 * and checks for Everyplay. The result goes into PlayerPrefs: "Everyplay" is 0 when supported and
 * 99 otherwise. When it is supported, a check half a second later writes "REC" the same way.
 */
using UnityEngine;
 
public class CameraSettings : MonoBehaviour {
	private float accum = 0f;
	private int frames = 0;
	private float updateInterval = 0.9f;
	private float timeleft;
	private float fps = 35f;
	
	private int VBeauty=0;
	private int VBeautyPost=2;
	private bool VonV=true;
	
	void Awake (){
		SettingsV();
		
	}
	void Start () {
		 camera.targetTexture = null;
		timeleft = updateInterval;
 
		VBeauty=0;
		VBeautyPost=2;
		VonV=true;
		
		
		
		// Check for everyplay support and record support
		if ( Everyplay.IsSupported() ) {
        Debug.Log( "Everyplay is supported." );
		// Not saved here; the Save calls in CheckRecordingSupport, run half a second later, also
		// write this key to disk.
		PlayerPrefs.SetInt("Everyplay",0);
 
		// Give Everyplay time to properly initialize before checking recording support
		Invoke( "CheckRecordingSupport", 0.5f );
		}
		else {
			
			PlayerPrefs.SetInt("Everyplay",99);
			PlayerPrefs.Save();
			}
		}
	void CheckRecordingSupport() {
    	if ( Everyplay.IsRecordingSupported() ) {
        Debug.Log( "Everyplay recording is supported too." );
 
        	PlayerPrefs.SetInt("REC",0);
			PlayerPrefs.Save();
    	}
		else {
		PlayerPrefs.SetInt("REC",99);
			PlayerPrefs.Save();
    	
		
}
}
	
	
	/// <summary>
	/// Runs from Awake, so these values are in place before this object's Start. vSyncCount 0 stops
	/// frames waiting for the display refresh.
	/// </summary>
	void SettingsV(){
		
		QualitySettings.pixelLightCount = 0;
		QualitySettings.anisotropicFiltering=AnisotropicFiltering.Enable;
		QualitySettings.antiAliasing=2;
		QualitySettings.blendWeights=BlendWeights.OneBone;
		QualitySettings.lodBias=1;
		QualitySettings.particleRaycastBudget=32;
		QualitySettings.vSyncCount=0;
	}
}
