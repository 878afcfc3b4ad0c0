/*
 * Plays the leaf particle system and a shake animation on this object's Animator each time an
 * object tagged Player enters or leaves its trigger; strong selects the StrongShake state.
 */
using UnityEngine;

public class ShakeDecorScript : MonoBehaviour {

	public bool					strong;
	public ParticleSystem		leaf;

	private Animator			anim;

	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			AnimElement ();
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			AnimElement ();
		}
	}

	void AnimElement() 
	{
		leaf.Play ();
		if (strong) {
			anim.Play ("StrongShake");
		} else {
			anim.Play ("ShakeElement");
		}
	}

}
