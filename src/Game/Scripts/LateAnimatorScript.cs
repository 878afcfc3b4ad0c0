/*
 * Enables the object's Animator offTime seconds after Start via Invoke; Awake caches it first.
 */
using UnityEngine;

public class LateAnimatorScript : MonoBehaviour {
public float offTime;
	void Awake()
	{
		myAnim = GetComponent<Animator>();
	}
	Animator myAnim;
	void Start () {
		Invoke("Late",offTime);
	}

	void Late()
	{
		myAnim.enabled = true;
	}
}
