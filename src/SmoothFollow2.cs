/*
 * Eases a camera toward a point behind and above a followed transform and, unless followHim is
 * set, keeps it aimed at a separate look-at transform.
 */
using UnityEngine;

[System.Serializable]
public partial class SmoothFollow2 : MonoBehaviour
{
    public Transform targetFollow;
    public Transform targetLookAt;
    public bool followHim;
    public float distance;
    public float height;
    public float SpeedA;
    public Vector3 wantedPosition;

    public virtual void Start()
    {
        // TransformPoint uses the target's local axes, so the point turns with it; the defaults
        // give (0, 3, -3) in its space.
        wantedPosition = targetFollow.TransformPoint(0, height, -distance);
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * SpeedA);
        if (!followHim)
            transform.LookAt(targetLookAt, Vector3.up);
        // The goal is resampled only every 1.25 s, so between samples the camera chases an older
        // point.
        InvokeRepeating("MyPos", 0.5f, 1.25f);
    }

    public virtual void MyPos()
    {
        wantedPosition = targetFollow.TransformPoint(0, height, -distance);
    }

    public virtual void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * SpeedA);
        if (!followHim)
            transform.LookAt(targetLookAt, Vector3.up);
    }

    public SmoothFollow2()
    {
        distance = 3f;
        height = 3f;
        SpeedA = 0.8f;
    }
}
