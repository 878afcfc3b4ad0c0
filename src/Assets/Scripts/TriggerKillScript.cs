/*
 * While enabled, it calls hit with this object's name on a Player-tagged entrant, and
 * DieFromElement on a CrabeScript entrant in layer 15.
 */
using UnityEngine;

public class TriggerKillScript : MonoBehaviour {

	private string namePlayer = "Player";

	// Use this for initialization
	void Start () {
		
	}

    public void DisableEnemy()
    {
		this.enabled = false;
	}

    public void EnableEnemy()
    {
		this.enabled = true;
	}

	void OnTriggerEnter(Collider other){
		// Trigger callbacks still reach disabled components, so enabled has to be checked here.
		if (this.enabled == false) {
			return;
		}
		if (string.Compare (other.tag, namePlayer) == 0) {
			other.GetComponent<PlayerController> ().hit (true, transform.name);
		}

		if (other.gameObject.layer == 15 && other.GetComponent<CrabeScript>()) {
            other.GetComponent<CrabeScript>().DieFromElement();
		}
	}
}
