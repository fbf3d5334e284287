/*
 * Plays a rolling sound while the ball moves in contact with colliders tagged Ground, and pauses
 * it when the ball slows down or leaves the ground. FixedUpdate samples the rigidbody's speed each
 * physics step, and the collision callbacks read that sample.
 */
using System;

using UnityEngine;

[Serializable]
public class ballSound : MonoBehaviour {
    private float speed;
    
    private Rigidbody rigidBody;
    
    private AudioSource ballSoundSource;
    
    public virtual void Start() {
        // Both components must be on the same object, and Start must run before the physics
        // callbacks use them.
        this.rigidBody = this.GetComponent<Rigidbody>();
        this.ballSoundSource = this.GetComponent<AudioSource>();
    }
    
    public virtual void FixedUpdate() {
        this.speed = this.rigidBody.velocity.magnitude;
    }
    
    public virtual void OnCollisionStay(Collision collision) {
        // A speed of 0.1 units per second separates rolling from resting; Pause rather than Stop
        // lets playback resume where it left off.
        if ((((this.ballSoundSource.isPlaying == false) && (this.speed >= 0.1f)) && (collision.gameObject.tag == "Ground"))) {
            this.ballSoundSource.Play();
        }
        else {
            if ((this.ballSoundSource.isPlaying && (this.speed < 0.1f))) {
                if ((collision.gameObject.tag == "Ground")) {
                    this.ballSoundSource.Pause();
                }
            }
            else {
                if (((this.ballSoundSource.isPlaying == false) && (this.speed >= 0.1f))) {
                    if ((collision.gameObject.tag == "null")) {
                        this.ballSoundSource.Pause();
                    }
                }
            }
        }
    }
    
    public virtual void OnCollisionExit(Collision collision) {
        // Leaving the ground pauses the sound only while it is playing and the ball is still
        // moving.
        if ((this.ballSoundSource.isPlaying && (this.speed >= 0.1f))) {
            if ((collision.gameObject.tag == "Ground")) {
                this.ballSoundSource.Pause();
            }
        }
    }
}
