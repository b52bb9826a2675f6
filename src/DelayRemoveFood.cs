/*
 * When picked up, waits 1.2 seconds, then releases the parent's Poser, lets the rigidbody respond
 * to physics again, destroys this object and reports it to move_target's MouseZoon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Dynamics;
using RootMotion.Demos;
using RootMotion.FinalIK;

public class DelayRemoveFood : MonoBehaviour {

    private Rigidbody r;

    [HideInInspector]
    public Transform move_target;
    float resetDelay = 1.2f;

    void Start() {
        r = GetComponent<Rigidbody>();
    }


    void OnPickUp(Transform t)
    {
        // Cancels any pending reset, so a repeated pickup restarts the countdown instead of
        // stacking a second reset.
        StopAllCoroutines();
        StartCoroutine(ResetObject(resetDelay));
    }

    /**
    * Destroy the object after a delay.
    **/
    IEnumerator ResetObject(float resetTime)
    {
        yield return new WaitForSeconds(resetTime);
        Poser poser = transform.parent.GetComponent<Poser>();
        if (poser != null)
        {
            poser.poseRoot = null;
            poser.weight = 0.0f;
        }
        if (r != null)
        {
            r.isKinematic = false;
        }
        // Destroy takes effect at the end of the frame, so the notification below still runs and
        // receives this object.
        Destroy(gameObject);
        move_target.GetComponent<MouseZoon>().OnPickUp(gameObject);
    }
}
