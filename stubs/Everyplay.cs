// Plain stand-in for Everyplay, the video recording service (not its code): it keeps a recording
// state and logs where its screen or sharing dialog would open.
using UnityEngine;

public static class Everyplay
{
    // Host settings: whether this device has Everyplay, and whether it can record.
    public static bool Supported = true, RecordingSupported = true;

    public static bool IsRecording { get; private set; }
    public static bool IsPaused { get; private set; }

    public static bool IsSupported() => Supported;
    public static bool IsRecordingSupported() => RecordingSupported;

    public static void StartRecording() => IsRecording = true;

    public static void StopRecording()
    {
        IsRecording = false;
        IsPaused = false;
    }

    public static void PauseRecording() => IsPaused = true;
    public static void ResumeRecording() => IsPaused = false;
    public static void Show() => Debug.Log("Everyplay: screen opened");
    public static void ShowSharingModal() => Debug.Log("Everyplay: sharing dialog opened");

    internal static void Reset()
    {
        Supported = RecordingSupported = true;
        StopRecording();
    }
}
