/*
 * Fires a bullet on a repeating timer. After delay seconds, AttackCycle plays the charge
 * animation, activates the bullet and plays its shot. It then waits attackFrequency seconds and
 * starts itself again. DisableEnemy and EnableEnemy stop and restart this loop.
 */
using UnityEngine;
using System.Collections;

public class CanonScript : MonoBehaviour
{

	public float attackFrequency = 5f;
	public float delay=0f;
	public Animator bulletAnim;
	private GameObject bulletGo;
	private Animator anim;

	// Use this for initialization
	void Awake()
	{
		anim = GetComponent<Animator>();
		bulletGo = bulletAnim.gameObject;

	}
	// Use this for initialization
	void Start()
	{
		Invoke("DelayLaunch",delay);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void DisableEnemy()
	{

		CancelInvoke();
		anim.CrossFade("Idle",0.3f);
		StopCoroutine("AttackCycle");
		enabled = false;
	}
	
	public void EnableEnemy()
	{
		if(!enabled)
		{
			CancelInvoke("DelayLaunch");
			Invoke("DelayLaunch",delay);
			enabled = true;
		}
	}
	
	void DelayLaunch()
	{
		StartCoroutine("AttackCycle");
	}
	
	IEnumerator AttackCycle()
	{
		anim.CrossFade("Charge", 0.1f);
		yield return new WaitForSeconds(0.2f);
		bulletGo.SetActive(true);
		bulletAnim.Play("bulletShoot");


		yield return new WaitForSeconds(attackFrequency);
		// The coroutine is started by name so that StopCoroutine("AttackCycle") in DisableEnemy
		// can stop it.
		StartCoroutine("AttackCycle");
	}

	
}
