/*
 * Logs a Firebase Analytics event named after currPos, with tuto set to once, on the first trigger
 * entry.
 */
using UnityEngine;

public class TutorialAreaScript : MonoBehaviour {

	public enum posTuto {barril, first_bridge, pillar, krab, double_jump, seagull, entrance_bridge, middle_bridge, end_bridge};

	public bool onlyOnce;

	public posTuto currPos;

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other){
		if (onlyOnce) {
			return;
		}
		// onlyOnce is set before the language check, so when LanguageScript.chinese is true the
		// area is used up without logging anything.
		onlyOnce = true;
		if (LanguageScript.chinese) {
			return;
		}
		Firebase.Analytics.Parameter[] param = {
			new Firebase.Analytics.Parameter("tuto","once"),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent(currPos.ToString(),param);
    }
}
