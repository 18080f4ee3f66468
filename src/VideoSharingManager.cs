using UnityEngine;

/// <summary>
/// Records the play with Everyplay where CameraSettings found support, that is where it saved
/// Everyplay and REC as 0.
/// </summary>
public class VideoSharingManager : MonoBehaviour {
	
	public void StartRecording () {
		if (PlayerPrefs.GetInt("Everyplay") == 0 && PlayerPrefs.GetInt("REC") == 0) {
			Everyplay.StartRecording();
		}
	}
	
	public void StopRecording () {
		Everyplay.StopRecording();
	}
	
	public void StopRecordingGameOver () {
		StopRecording();
	}
}
