using UnityEngine;

public class TrapBoatScript : MonoBehaviour {
	private Animator myAnimator;
	public float speed = 1f;
	// Use this for initialization
	void Awake () {
		myAnimator = GetComponent<Animator> ();
		myAnimator.speed = speed;
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
