/*
 * Drives a CharacterController from the keyboard: W, A, S and D move, Space jumps and Left Shift
 * doubles speed. Each frame the stored vertical velocity is applied first with Move. When
 * grounded, one key's horizontal motion is then applied with SimpleMove, which adds gravity of its
 * own. In the air, only W adds forward motion. Start must run before Update, because Update relies
 * on the controller it fetches.
 */
using System;

using UnityEngine;

[Serializable]
public class CharacterMovement : MonoBehaviour {
    public float speed;
    
    public float gravity;
    
    private CharacterController controller;
    
    private Vector3 moveDirection;
    
    public CharacterMovement() {
        this.speed = 7;
        this.gravity = 10;
        this.moveDirection = Vector3.zero;
    }
    
    public virtual void Start() {
        this.controller = this.GetComponent<CharacterController>();
    }
    
    public virtual void Update() {
        // Decays vertical velocity by gravity per second until it reaches about minus gravity; at
        // 60 fps with gravity 10 this subtracts about 0.167 per frame. Because the test comes
        // before the subtraction, y can end slightly below -10.
        if ((this.moveDirection.y > (this.gravity*-1))) {
            this.moveDirection.y = (this.moveDirection.y-(this.gravity*Time.deltaTime));
        }
        this.controller.Move((this.moveDirection*Time.deltaTime));
        // This is local left in world space; scaled by -speed it moves the character right when D
        // is held.
        Vector3 left = this.transform.TransformDirection(Vector3.left);
        if (this.controller.isGrounded) {
            // A jump sets upward velocity to speed (7 by default), and the gravity step above then
            // decays it; on the jump frame no horizontal move is applied.
            if (Input.GetKeyDown(KeyCode.Space)) {
                this.moveDirection.y = this.speed;
            }
            else {
                // The key checks are chained with else, so only one direction acts per frame, in
                // priority W, then S, then A, then D.
                if (Input.GetKey("w")) {
                    if (Input.GetKey(KeyCode.LeftShift)) {
                        this.controller.SimpleMove((this.transform.forward*this.speed*2));
                    }
                    else {
                        this.controller.SimpleMove((this.transform.forward*this.speed));
                    }
                }
                else {
                    if (Input.GetKey("s")) {
                        if (Input.GetKey(KeyCode.LeftShift)) {
                            this.controller.SimpleMove((this.transform.forward*-this.speed*2));
                        }
                        else {
                            this.controller.SimpleMove((this.transform.forward*-this.speed));
                        }
                    }
                    else {
                        if (Input.GetKey("a")) {
                            if (Input.GetKey(KeyCode.LeftShift)) {
                                this.controller.SimpleMove((left*this.speed*2));
                            }
                            else {
                                this.controller.SimpleMove((left*this.speed));
                            }
                        }
                        else {
                            if (Input.GetKey("d")) {
                                if (Input.GetKey(KeyCode.LeftShift)) {
                                    this.controller.SimpleMove((left*-this.speed*2));
                                }
                                else {
                                    this.controller.SimpleMove((left*-this.speed));
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            // In the air only forward motion is applied, and it is scaled by deltaTime by hand,
            // because Move takes a displacement while SimpleMove takes a velocity.
            if (Input.GetKey("w")) {
                Vector3 moveDir = this.transform.TransformDirection(Vector3.forward);
                if (Input.GetKey(KeyCode.LeftShift)) {
                    this.controller.Move((((moveDir*Time.deltaTime)*this.speed)*2));
                }
                else {
                    this.controller.Move(((moveDir*Time.deltaTime)*this.speed));
                }
            }
        }
    }
}
