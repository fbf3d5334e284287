/*
 * Rotates the object locally by x, y and z degrees every frame, so its turning speed depends on
 * frame rate.
 */
using System;

using UnityEngine;

[Serializable]
public class rotation : MonoBehaviour {
    public float x;
    
    public float y;
    
    public float z;
    
    public virtual void Start() {
    }
    
    public virtual void Update() {
        this.transform.Rotate(this.x, this.y, this.z);
    }
}
