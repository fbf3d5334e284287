/*
 * Draws a centred 200 by 300 level-select box while selectLevel is true, for example starting at
 * 860, 390 on a 1920 by 1080 screen.
 */
using System;

using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour {
    public bool selectLevel;
    
    public bool MainOn;
    
    public virtual void Start() {
    }
    
    public virtual void Update() {
    }
    
    public virtual void OnGUI() {
        if (this.selectLevel) {
            GUILayout.BeginArea(new Rect(((Screen.width/2)-100), ((Screen.height/2)-150), 200, 300));
            GUILayout.BeginVertical("box");
            // Level 1 is always offered and loads build index 2; each later level uses the next
            // index.
            if (GUILayout.Button("Level 1")) {
                Application.LoadLevel(2);
            }
            // Level 2 is offered only once 1Done holds 1, and Level 3 only once 2Done holds 2, the
            // values the gameEnd scripts store.
            if ((PlayerPrefs.GetInt("1Done") == 1)) {
                if (GUILayout.Button("Level 2")) {
                    Application.LoadLevel(3);
                }
            }
            if ((PlayerPrefs.GetInt("2Done") == 2)) {
                if (GUILayout.Button("Level 3")) {
                    Application.LoadLevel(4);
                }
            }
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
