/*
 * Turns the object about its local Z axis by angle degrees each time a Scheduler timer fires every
 * interval seconds; Inverse reverses the direction, and OnDestroy removes the timer.
 */
using UnityEngine;
using Assets.Common;
using DG;

public class AutoRotateAngle : MonoBehaviour
{
    public bool Inverse = false;

    Vector3 dir;
    public float interval = .3f;
    public float angle = 45f;

    // Use this for initialization
    void Start()
    {
        dir = Inverse ? Vector3.back * angle : Vector3.forward * angle;
        Scheduler.Instance.AddTimer(interval, true, Rotate);
    }

    void OnDestroy()
    {
        Scheduler.Instance.RemoveTimer(Rotate);
    }

    void Rotate()
    {
        transform.localEulerAngles += dir;
    }
}
