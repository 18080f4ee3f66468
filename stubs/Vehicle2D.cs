// Small replacement for the 2D vehicle kit (Vehicle2D, Wheel2D; not its code): each physics step the
// speed follows the torque input times torque plus the boost power, over the mass, slowed by drag,
// stopped by the brake and kept within maxSpeed; the car moves along x by its speed. A wheel is on
// the ground while its lowest point is at or below the flat ground (y = 0).
using System;
using UnityEngine;

public class Vehicle2D : MonoBehaviour
{
    public Parts2D parts = new Parts2D();
    public float speed, mass = 1f, drag, angularDrag, tiltPower, torque, maxSpeed = 100f, maxWheelsRotationSpeed;
    float input, power;
    bool braking;

    public void SetPower(float value) => power = value;
    public void SetTorque(float value) => input = value;

    // Brakes for the next physics step.
    public void StepOnBrake() => braking = true;
    public void ReleaseWheels() => braking = false;

    void FixedUpdate()
    {
        speed += (input * torque + power - drag * speed) / mass * Time.deltaTime;
        if (braking)
            speed = 0f;
        braking = false;
        speed = Math.Clamp(speed, -maxSpeed, maxSpeed);
        transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
    }
}

public class Parts2D
{
    public Wheel2D[] wheels = new Wheel2D[0];
}

public class Wheel2D : MonoBehaviour
{
    public float size = 1f, mass, tenacity;
    public Suspension2D suspension = new Suspension2D();

    public bool OnGround() => transform.position.y - size / 2f <= 0f;
}

public class Suspension2D
{
    public float maximumForce, Limit, Spring, Damper;
}
