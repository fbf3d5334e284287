/*
 * Casts a ray three units along this object's forward axis; on a left click, a hit object tagged
 * Interact is sent the Action message with a float argument.
 */
using System;

using UnityEngine;

[Serializable]
public class Interaction : MonoBehaviour {
    public RaycastHit hit;
    
    public virtual void Update() {
        if (Physics.Raycast(this.transform.position, this.transform.forward, out this.hit, 3)) {
            if (Input.GetMouseButtonDown(0)) {
                if ((this.hit.transform.tag == "Interact")) {
                    this.hit.transform.SendMessage("Action", 0f);
                }
            }
        }
    }
}
