/*
 * When an object tagged Player enters this trigger, loads the scene named by nextlevel and stores
 * 1 under 1Done, which unlocks Level 2 in MainMenu.
 */
using System;

using UnityEngine;

[Serializable]
public class gameEnd : MonoBehaviour {
    public bool Playerhere;
    
    public string nextlevel;
    
    public virtual void Start() {
    }
    
    public virtual void OnTriggerEnter(Collider col) {
        if ((col.gameObject.tag == "Player")) {
            this.Playerhere = true;
            Application.LoadLevel(this.nextlevel);
            PlayerPrefs.SetInt("1Done", 1);
        }
    }
}
