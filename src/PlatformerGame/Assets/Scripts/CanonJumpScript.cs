/*
 * Trigger that launches the player from a cannon. On entry it activates the platform, starts its
 * animation and gives this position and the platform transform to PlayerController.ForceJump.
 * After 5.7 seconds it hides the platform and resets it to its starting position, then shows it
 * again 0.2 seconds later. If stopForceJump is set, it only ends the player's forced jump.
 */
using UnityEngine;

public class CanonJumpScript : MonoBehaviour
{

	public Animator animatorPlatform;
	
	public bool stopForceJump=false; // mean delete forcejump

	[Tooltip("canonLevel1 or canonLevel1back")]
	public string animName;

	private Vector3 savPos;
	private GameObject plateformGO;
	private Vector3 defaultPos;
	void Awake(){
		plateformGO = animatorPlatform.gameObject;
		defaultPos = plateformGO.transform.position;
		savPos = transform.position;
	}
	void Start()
	{
		transform.position = savPos;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			print("@@");
			if(stopForceJump)
			{
				other.GetComponent<PlayerController>().StopForceJump();
				return;
			}
			plateformGO.SetActive(true);						// enable the GameObject
			animatorPlatform.enabled = true;// start the animation for the canon
			
			// If animName is empty, no state is replayed and the animator keeps whatever state it
			// already has.
			if(animName != string.Empty)	
			{
				animatorPlatform.Play(animName,0,0);
			}
			
			other.GetComponent<PlayerController>().ForceJump(transform.position,plateformGO.transform);
			Invoke("DisableAnimator",5.7f);
		}
	}

	void DisableAnimator()
	{
		plateformGO.SetActive(false);
		animatorPlatform.enabled = false;
		plateformGO.transform.position=defaultPos;
		Invoke("ShowPlatform",0.2f);
	}
	
	void ShowPlatform()
	{
		transform.position = savPos;
		plateformGO.SetActive(true);
	}
}
