/*
 * Calls Fire on the particle script of any Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class DetectFireScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            other.GetComponent<PlayerParticlesScript>().Fire();
        }
    }
}
