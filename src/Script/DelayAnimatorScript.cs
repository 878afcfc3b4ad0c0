/*
 * Turns on this object's Animator `time` seconds after Start, unless its SleepScript is asleep
 * when the delay ends.
 */
using UnityEngine;

public class DelayAnimatorScript : MonoBehaviour {

    public float time = 0.0f;

    public SleepScript sleepScript;
    private Animator myAnim;
	// Use this for initialization
	void Awake () {
        sleepScript = GetComponent<SleepScript>();
        myAnim = GetComponent<Animator>();
    }

	void Start () {
        Invoke("DelayAnim", time);
    }

    private void DelayAnim()
    {
        // Sleep state is read only when the delay expires.
        if (sleepScript.sleep)
            return;

        myAnim.enabled = true;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
