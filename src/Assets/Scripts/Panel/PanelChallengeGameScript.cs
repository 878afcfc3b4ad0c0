/*
 * Fills three text fields with the current level's challenge timers and pops the panel up when
 * challenge mode is on; Close hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChallengeGameScript : MonoBehaviour
{
	public Text[] values;
	public GameObject mainGO;

	Animator myAnimator;
	ChallengeReferenceScript challengeReference;
	GameSettingsScript settings;

	void Awake(){
		myAnimator = mainGO.GetComponent <Animator> ();
		challengeReference = GameObject.Find ("MedalReference").GetComponent <ChallengeReferenceScript>();
		settings = GameObject.Find ("GameSettings").GetComponent <GameSettingsScript>();
	}
		
	void Start(){
		if (settings.challenge) {
			// Needs at least three entries in values; entries 0 to 2 of GetTimer's result fill
			// them in order.
			values [0].text = challengeReference.GetTimer (LevelDataScript.idlevel)[0]+LanguageScript.GetLowerString(36);
			values [1].text = challengeReference.GetTimer (LevelDataScript.idlevel)[1]+LanguageScript.GetLowerString(36);
			values [2].text = challengeReference.GetTimer (LevelDataScript.idlevel)[2]+LanguageScript.GetLowerString(36);
			Show ();
		}
	}

	public void Show(){
		mainGO.SetActive (true);
		// Restarts the animation from its beginning on layer 0 each time Show is called.
		myAnimator.Play ("popUpPanelUpgrade", 0, 0);
	}

	public void Close(){
		mainGO.SetActive (false);
	}
}
