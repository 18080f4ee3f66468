/*
 * Spins the object about its own pivot, either steadily on three world axes at degrees-per-second
 * rates or, in manual mode, from the Horizontal and Vertical input axes.
 */
using UnityEngine;

[System.Serializable]
public partial class rotater : MonoBehaviour
{
    public bool manual;
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;

    public virtual void Update()
    {
        if (!manual)
        {
            // ySpeed drives the turn about world right and xSpeed the turn about world up.
            transform.RotateAround(transform.position, Vector3.right, ySpeed * Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.up, xSpeed * Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.forward, zSpeed * Time.deltaTime);
        }
        else
        {
            // Full Horizontal input with xSpeed 1 turns 1 degree per second; zSpeed has no effect
            // in manual mode.
            if (Input.GetAxis("Horizontal") != 0)
                transform.RotateAround(transform.position, Vector3.up, Input.GetAxis("Horizontal") * xSpeed * Time.deltaTime);
            if (Input.GetAxis("Vertical") != 0)
                transform.RotateAround(transform.position, Vector3.right, Input.GetAxis("Vertical") * ySpeed * Time.deltaTime);
        }
    }

    public rotater()
    {
        xSpeed = 1;
        ySpeed = 1;
        zSpeed = 1;
    }
}
