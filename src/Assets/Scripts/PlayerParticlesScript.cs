/*
 * Runs a timed fire-then-smoke effect: flames play for three seconds, then smoke for four, with
 * each stage scheduled through Invoke.
 */
using UnityEngine;

public class PlayerParticlesScript : MonoBehaviour {
    public ParticleSystem particlesFire;
    public ParticleSystem particlesSmoke;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Fire() {
        // Cancelling both pending stops lets a repeated Fire restart the flame timer from zero.
        CancelInvoke("StopSmoke");
        CancelInvoke("StopFire");
        particlesFire.Play();

        Invoke("StopFire", 3);
    }

    void StopFire() {
        particlesFire.Stop();
        particlesSmoke.Play();

        Invoke("StopSmoke", 4);
    }

    void StopSmoke() {
        particlesSmoke.Stop();
    }
}
