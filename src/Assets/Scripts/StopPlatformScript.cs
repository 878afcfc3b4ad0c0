/*
 * Moves a platform through four animations, one for each player entry, and rewinds it whenever
 * LevelData fires myMultiDelegate, which Start subscribes ResetAnim to. Each accepted entry clears
 * ready, and further entries are ignored until LateReset or PotelPush sets it again.
 */
using UnityEngine;

public class StopPlatformScript : MonoBehaviour {

	public enum state {start,base1,base2,base3,finish};
	public Animator platformAnim;
	public LevelDataScript levelData;
	public string nameFirstAnim;

	public state currState;

	public bool ready = true;
	// Use this for initialization
	void Start () {
		currState = state.start;
		levelData.myMultiDelegate += ResetAnim;
	}

	void Update () {
	}

	public void ResetAnim() {
		Invoke ("LateReset",1f);
	}

	/// <summary>
	/// Runs one second after ResetAnim: it replays the first animation from time 0, turns the
	/// animator off 0.1 seconds later and reopens the trigger after 2 seconds.
	/// </summary>
	private void LateReset() {
		platformAnim.Play (nameFirstAnim, 0, 0);
		Invoke ("LateDisabled",0.1f);
		Invoke ("LateReady",2f);
		currState = state.start;
	}

	private void LateDisabled() {
		platformAnim.enabled = false;
		}
	private void LateReady() {
		ready = true;
	}

	public void StopAnim() {}

	public void PotelPush(int value) {
		ready = true;
	}
	void OnTriggerEnter(Collider other) {
		if (!ready) {
			return;
		}
		print ("" + other.gameObject.tag);
		if (other.gameObject.tag == "Player") {
			ready = false;

			// The animator is switched on again here because LateReset turned it off; at finish no
			// branch matches, so entries only clear ready.
			if (currState == state.start) {
				currState = state.base1;
				platformAnim.enabled = true;
				platformAnim.CrossFade ("firstBase7", 0.2f);
			}else if (currState == state.base1) {
				currState = state.base2;
				platformAnim.CrossFade ("secondBase7", 0.2f);
			}else if (currState == state.base2) {
				currState = state.base3;
				platformAnim.CrossFade ("thirdBase7", 0.2f);
			}else if (currState == state.base3) {
				currState = state.finish;
				platformAnim.CrossFade ("lastBase7", 0.2f);
			}

		}
	}
}
