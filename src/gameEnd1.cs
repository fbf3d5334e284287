/*
 * When an object tagged Player enters this trigger, loads nextlevel and stores 2 under 2Done, the
 * value MainMenu checks for Level 3.
 */
using System;

using UnityEngine;

[Serializable]
public class gameEnd1 : MonoBehaviour {
    public bool Playerhere;
    
    public string nextlevel;
    
    public virtual void Start() {
    }
    
    public virtual void OnTriggerEnter(Collider col) {
        if ((col.gameObject.tag == "Player")) {
            this.Playerhere = true;
            Application.LoadLevel(this.nextlevel);
            PlayerPrefs.SetInt("2Done", 2);
        }
    }
}
