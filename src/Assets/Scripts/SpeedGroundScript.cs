/*
 * Boosts the first Player-tagged collider to enter: plays the sound, calls BoostGroundSpeed and
 * plays activateBoost on each ground animator; other colliders don't use up the trigger.
 */
using UnityEngine;

public class SpeedGroundScript : MonoBehaviour {

	public AudioSource clipSpeed;

	public Animator[] animGround;

    private bool onlyOnce;
	// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other) {
        if (onlyOnce)
        {
            return;
        }
        if (other.gameObject.tag == "Player")
        {
			clipSpeed.Play ();
            onlyOnce = true;
			other.GetComponent<PlayerController> ().BoostGroundSpeed ();
			for(int i = 0;i < animGround.Length;i++){
				animGround [i].Play ("activateBoost");
			}
        }
    }
}
