/*
 * Mirrors another Animator's state flags onto the Animator on this object. Each frame it looks for
 * a flag that is set on followAnim but not yet here, clears every local flag and switches to that
 * one.
 */
using UnityEngine;

public class CopyAnimScript : MonoBehaviour
{
	public Animator followAnim;
	private Animator myAnim;
	void Awake()
	{
		myAnim = GetComponent<Animator>();
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
		
		// The else-if chain makes at most one switch per frame, checked in the order walk, jump,
		// die, wall, slope. A flag already set locally is skipped, so its state is not restarted
		// every frame.
		if(followAnim.GetBool("walk") && !myAnim.GetBool("walk"))
		{
			AllFalse();
			myAnim.Play("walk");
			myAnim.SetBool("walk", true);
		}else if(followAnim.GetBool("jump") && !myAnim.GetBool("jump"))
		{
			AllFalse();
			myAnim.Play("jump");
			myAnim.SetBool("jump", true);		
		}else if(followAnim.GetBool("die") && !myAnim.GetBool("die"))
		{
			AllFalse();
			myAnim.Play("die");
			myAnim.SetBool("die", true);		
		}else if(followAnim.GetBool("wall") && !myAnim.GetBool("wall"))
		{
			AllFalse();
			myAnim.Play("walk");
			myAnim.SetBool("wall", true);		
		}else if(followAnim.GetBool("slope") && !myAnim.GetBool("slope"))
		{
			AllFalse();
			myAnim.SetBool("slope", true);		
		}

	}
	
	/// <summary>
	/// Clears all five flags so that only the newly chosen one stays true.
	/// </summary>
	void AllFalse()
	{
		myAnim.SetBool("walk", false);
		myAnim.SetBool("jump", false);
		myAnim.SetBool("die", false);
		myAnim.SetBool("wall", false);
		myAnim.SetBool("slope", false);
	}
}
