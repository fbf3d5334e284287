/*
 * Spins the object about its local y axis at minus ninety degrees per second.
 */
using System;

using UnityEngine;

[Serializable]
public class AutoRotateDown : MonoBehaviour {
    public virtual void Update() {
        this.transform.Rotate(0, (Time.deltaTime*-90), 0);
    }
}
