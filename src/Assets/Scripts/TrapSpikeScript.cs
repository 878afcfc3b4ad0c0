/*
 * After delay, it loops a spike cycle: wait attackFrequency seconds with the hitbox off, warn for
 * timeBeforeAttack, then turn the hitbox on and attack for timeOut. DisableEnemy cancels pending
 * launches, stops the cycle and disables the component. EnableEnemy relaunches only while emptyGO
 * is active in the hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapSpikeScript : MonoBehaviour {

	public float delay;
	public float attackFrequency = 5f;
	public float timeBeforeAttack = 0.3f;
	public float timeOut = 2f;
	public GameObject emptyGO;
	public BoxCollider boxCollider;
	private Animator anim;
	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();
	}

	void Start() {
		Invoke ("DelayLaunch", delay);
	}

	// Update is called once per frame
	void Update () {
		
	}
	public void DisableEnemy ()
	{
		CancelInvoke ();
		anim.CrossFade ("TrapWait", 0.3f);
		boxCollider.enabled = false;
		StopCoroutine ("AttackCycle");
		this.enabled = false;
	}

	public void EnableEnemy ()
	{
		if (emptyGO.activeInHierarchy) {
			Invoke ("DelayLaunch", delay);
		}
		this.enabled = true;
	}

	void DelayLaunch() {
		StartCoroutine ("AttackCycle");
	}

	IEnumerator AttackCycle()
	{
		anim.CrossFade ("TrapWait", 1f);
		boxCollider.enabled = false;
		yield return new WaitForSeconds (attackFrequency);
		anim.CrossFade ("trapBeforeAttack", 0.3f);
		yield return new WaitForSeconds (timeBeforeAttack);
		boxCollider.enabled = true;
		anim.CrossFade ("TrapAttack", 0.05f);
		yield return new WaitForSeconds (timeOut);
		// With the defaults one cycle lasts 5 + 0.3 + 2 = 7.3 seconds; restarting by name keeps
		// the cycle stoppable through StopCoroutine("AttackCycle").
		StartCoroutine ("AttackCycle");
	}
}
