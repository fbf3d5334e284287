/*
 * When an object tagged Player enters this trigger, loads the scene named by nextlevel and stores
 * 3 under the 3Done key in PlayerPrefs.
 */
using System;

using UnityEngine;

[Serializable]
public class gameEnd2 : MonoBehaviour {
    public bool Playerhere;
    
    public string nextlevel;
    
    public virtual void Start() {
    }
    
    public virtual void OnTriggerEnter(Collider col) {
        if ((col.gameObject.tag == "Player")) {
            this.Playerhere = true;
            Application.LoadLevel(this.nextlevel);
            PlayerPrefs.SetInt("3Done", 3);
        }
    }
}
