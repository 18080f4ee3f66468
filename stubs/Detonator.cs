// Plain stand-in for the Detonator explosion effect, a renderer (not its code): it logs the explosion.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public void SetupExplodeNow() { }

    public void ExplodeNow() => Debug.Log("Detonator: " + name + " exploded at " + transform.position);
}
