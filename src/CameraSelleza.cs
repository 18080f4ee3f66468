/*
 * Keeps a camera trailing a target at a fixed world-space offset: each physics step eases it
 * toward the offset point, and after each frame it turns to face the target.
 */
using UnityEngine;

[System.Serializable]
public partial class CameraSelleza : MonoBehaviour
{
    public GameObject target;
    public Vector3 currentVelocity;
    public Vector3 prevVelocity;
    public float XFL;
    public float YFL;
    public float ZFL;
    public float SpeedCam;
    public float updateTime;

    public virtual void Start()
    {
        // Runs MyPos by name half a second after start, then every updateTime seconds.
        InvokeRepeating("MyPos", 0.5f, updateTime);
    }

    public virtual void MyPos()
    {
        prevVelocity = currentVelocity;
    }

    public virtual void FixedUpdate()
    {
        if (target)
        {
            // This eases toward the goal set on the previous step, because currentVelocity, which
            // holds a position, is refreshed below. A 0.02 s step with SpeedCam 100 gives a
            // fraction of 2, which Lerp clamps to 1, so the camera lands on that goal.
            transform.position = Vector3.Lerp(transform.position, currentVelocity, Time.deltaTime * SpeedCam);
            currentVelocity = target.transform.position;
            currentVelocity.x += XFL;
            currentVelocity.y += YFL;
            currentVelocity.z += ZFL;
        }
    }

    public virtual void LateUpdate()
    {
        if (target)
            transform.LookAt(target.transform, Vector3.up);
    }

    public virtual void ResetCam()
    {
        // Sets the home pose.
        transform.position = new Vector3(42, 106.2f, 10.2f);
        transform.eulerAngles = new Vector3(0, 270, 0);
    }

    public CameraSelleza()
    {
        currentVelocity = Vector3.zero;
        prevVelocity = Vector3.zero;
        YFL = 5.2f;
        ZFL = 10.2f;
        XFL = 42;
        SpeedCam = 100;
        updateTime = 1;
    }
}
