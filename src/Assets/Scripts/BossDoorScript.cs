/*
 * Plays BossDoorOpen whenever any collider enters this object's trigger; the collider is not
 * filtered.
 */
using UnityEngine;

public class BossDoorScript : MonoBehaviour {
	private Animator myAnimator;

	void Awake () {
		myAnimator = GetComponent<Animator>();
	}

	void Start(){
	}

	void Update(){
	}

	void OnTriggerEnter(Collider other){
		myAnimator.Play("BossDoorOpen");
	}
	
	
	
}
