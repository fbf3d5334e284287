/*
 * Swings the object between its starting rotation and newRot each time Action runs, alternating
 * direction through the opened flag. Each frame the euler angles step toward the target at
 * rotateSpeed degrees per second, and the loop yields between steps. It stops within 0.1 of the
 * target, or snaps back to the start rotation if a step makes no progress.
 */
using System;

using System.Collections;

using UnityEngine;

[Serializable]
public class RotateTowardsb : MonoBehaviour {
    [NonSerialized]
    public static GameObject[] players;
    
    [NonSerialized]
    public static Transform player;
    
    public Vector3 startRot;
    
    public Vector3 newRot;
    
    public int rotateSpeed;
    
    public bool opened;
    
    public RotateTowardsb() {
        // Degrees per second, scaled by frame time before being passed to MoveTowards.
        this.rotateSpeed = 80;
    }
    
    public virtual void Start() {
        // Records the rotation placed in the scene as the closed pose; both branches return to it
        // when closing or when stalled.
        this.startRot = this.transform.rotation.eulerAngles;
    }
    
    public virtual IEnumerator Action() {
        if (!this.opened) {
            // lastRot detects a stall: if a step leaves the euler angles unchanged while they are
            // still 0.1 or more from the target, the rotation is snapped to startRot and the loop
            // ends.
            Vector3 lastRot = Vector3.zero;
            while ((this.transform.rotation.eulerAngles != this.newRot)) {
                Quaternion rot = this.transform.rotation;
                // MoveTowards moves the euler vector in a straight line; at 80 per second and 60
                // fps this is about 1.33 degrees per frame.
                rot.eulerAngles = Vector3.MoveTowards(this.transform.rotation.eulerAngles, this.newRot, (Time.deltaTime*this.rotateSpeed));
                this.transform.rotation = rot;
                float distanceBetween = Vector3.Distance(this.transform.rotation.eulerAngles, this.newRot);
                if ((distanceBetween >= 0.1f)) {
                    if ((lastRot != this.transform.rotation.eulerAngles)) {
                        lastRot = this.transform.rotation.eulerAngles;
                    }
                    else {
                        rot = this.transform.rotation;
                        rot.eulerAngles = this.startRot;
                        this.transform.rotation = rot;
                        break;
                    }
                }
                else {
                    // Within 0.1 of the target the loop ends without snapping, so a small
                    // remainder can stay.
                    break;
                }
                yield return null;
            }
            // The flag flips only after the loop ends, whether the rotation arrived or stalled.
            this.opened = true;
        }
        else {
            // Closing mirrors opening, with startRot as the target.
            Vector3 lastRot = Vector3.zero;
            while ((this.transform.rotation.eulerAngles != this.startRot)) {
                Quaternion rot = this.transform.rotation;
                rot.eulerAngles = Vector3.MoveTowards(this.transform.rotation.eulerAngles, this.startRot, (Time.deltaTime*this.rotateSpeed));
                this.transform.rotation = rot;
                float distanceBetween = Vector3.Distance(this.transform.rotation.eulerAngles, this.startRot);
                if ((distanceBetween >= 0.1f)) {
                    if ((lastRot != this.transform.rotation.eulerAngles)) {
                        lastRot = this.transform.rotation.eulerAngles;
                    }
                    else {
                        rot = this.transform.rotation;
                        rot.eulerAngles = this.startRot;
                        this.transform.rotation = rot;
                        break;
                    }
                }
                else {
                    break;
                }
                yield return null;
            }
            this.opened = false;
        }
    }
}
