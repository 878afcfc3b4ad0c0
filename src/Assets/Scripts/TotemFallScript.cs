/*
 * Turns the totem toward the player inside its trigger sphere and repeatedly makes it fall
 * forward. Each Fall coroutine enables the BoxCollider only around the impact, plays ground
 * particles, then rises and re-arms canAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TotemFallScript : MonoBehaviour {

	public Transform TotemTransform;
	public Animator myAnimator;
	public BoxCollider myCollider;

	public ParticleSystem groundParticles;

	private SphereCollider sphereCollider;
	private bool playerIn;
	private Transform playerTranform;
	private Vector3 valuePlayer;
	public float timeFall = 3;
	public float timeGetUp = 3;
	string namePlayer = "Player";
	bool canAttack = true;
	bool canRotate = true;


	void Awake() {
		sphereCollider = GetComponent<SphereCollider> ();
	}

	void Start() {}


	void FixedUpdate ()
	{
		if (playerIn) {
			if (canRotate) {
				Quaternion wantedRotation = Quaternion.LookRotation(playerTranform.position - TotemTransform.position);
				TotemTransform.rotation = Quaternion.Slerp(TotemTransform.rotation, wantedRotation, Time.deltaTime * 4f);
				TotemTransform.rotation = Quaternion.Euler(new Vector3(0, TotemTransform.rotation.eulerAngles.y, 0));
			}
			if (canAttack) {
				StartCoroutine ("Fall");
			}
		}
	}


	public void DisableEnemy ()
	{
		sphereCollider.enabled = false;
		playerIn = false;
		StopCoroutine ("Fall");
		// Also turns off the impact collider in case Fall was stopped while it was enabled.
		myCollider.enabled = false;
	}

	public void EnableEnemy ()
	{
		sphereCollider.enabled = true;
		canAttack = true;
		canRotate = true;
	}

	IEnumerator Fall() {
		canAttack = false;
		// With the defaults there is a 3 s wait, the collider is live for 0.5 s, the totem stays
		// down for 3 s and rises for 1 s, so a new fall starts 7.5 s after the previous one while
		// the player stays in.
		yield return new WaitForSeconds (timeFall);
		myCollider.enabled = true;
		myAnimator.CrossFade ("Attack", 0.3f);
		yield return new WaitForSeconds (0.25f);
		canRotate = false;
		yield return new WaitForSeconds (0.25f);
		myCollider.enabled = false;
		groundParticles.Play ();
		yield return new WaitForSeconds (timeGetUp);
		myAnimator.CrossFade ("Rise", 0.3f);

		yield return new WaitForSeconds (1f);
		canRotate = true;
		canAttack = true;
	}

	void OnTriggerEnter(Collider other)
	{
		// Trigger messages still reach disabled scripts, so a disabled totem ignores the player's
		// entry here.
		if (this.enabled == false) {
			return;
		}
		if (string.Compare (other.tag, namePlayer) == 0) {
			playerTranform = other.transform;
			playerIn = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (string.Compare (other.tag, namePlayer) == 0) {
			playerIn = false;
		}
	}
}
