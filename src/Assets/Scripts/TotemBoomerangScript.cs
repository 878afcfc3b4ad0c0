/*
 * Turns the totem toward the player while the player is inside its trigger sphere and repeatedly
 * runs a boomerang attack. FixedUpdate starts the Attack coroutine, which clears canAttack at once
 * and sets it again only after its cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TotemBoomerangScript : MonoBehaviour {

	public Animator boomerangAnim;
	private Transform TotemTransform;

	private Animator myAnimator;

	private SphereCollider sphereCollider;
	private bool playerIn;
	private Transform playerTranform;
	private Vector3 valuePlayer;
	public float frequency = 3f;
	string namePlayer = "Player";
	bool canAttack = true;
	bool canRotate = true;


	void Awake() {
		sphereCollider = GetComponent<SphereCollider> ();
		TotemTransform = transform;
		myAnimator = GetComponent<Animator> ();
	}

	void Start() {}


	void FixedUpdate ()
	{
		if (playerIn) {
			if (canRotate) {
				Quaternion wantedRotation = Quaternion.LookRotation(playerTranform.position - TotemTransform.position);
				TotemTransform.rotation = Quaternion.Slerp(TotemTransform.rotation, wantedRotation, Time.deltaTime * 4f);
				// Keeps only the yaw so the totem never tilts toward a player who is above or
				// below it.
				TotemTransform.rotation = Quaternion.Euler(new Vector3(0, TotemTransform.rotation.eulerAngles.y, 0));
			}
			if (canAttack) {
				StartCoroutine ("Attack");
			}
		}
	}


	public void DisableEnemy ()
	{
		sphereCollider.enabled = false;
		playerIn = false;
		// Stopping by name works because Attack is started by name; canAttack stays false until
		// EnableEnemy resets it.
		StopCoroutine ("Attack");
	}

	public void EnableEnemy ()
	{
		sphereCollider.enabled = true;
		canAttack = true;
		canRotate = true;
	}

	IEnumerator Attack() {
		canAttack = false;
		// With the default frequency, attacks come 0.5 + 0.3 + 1.2 + 3 = 5 seconds apart, with
		// rotation frozen during the 1.2-second throw.
		yield return new WaitForSeconds (0.5f);
		myAnimator.CrossFade ("Launch_Boomerang", 0.3f);
		boomerangAnim.CrossFade ("attackBoomerang", 0.3f);
		yield return new WaitForSeconds (0.3f);
		canRotate = false;
		yield return new WaitForSeconds (1.2f);
		canRotate = true;
		myAnimator.CrossFade ("Boomerange_Comeback", 0.3f);

		yield return new WaitForSeconds (frequency);
		canAttack = true;
	}

	void OnTriggerEnter(Collider other)
	{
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
