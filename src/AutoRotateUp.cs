/*
 * Spins the object about its local y axis at ninety degrees per second.
 */
using System;

using UnityEngine;

[Serializable]
public class AutoRotateUp : MonoBehaviour {
    public virtual void Update() {
        this.transform.Rotate(0, (Time.deltaTime*90), 0);
    }
}
