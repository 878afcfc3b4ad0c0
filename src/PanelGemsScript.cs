/*
 * Shows a panel object by restarting its pop-up animation, and hides it on Close or when the panel
 * manager raises its escape event.
 */
using UnityEngine;

public class PanelGemsScript : MonoBehaviour {
	public GameObject mainGO;
	private Animator myAnimator;

	void Awake () {
		myAnimator = mainGO.GetComponent <Animator> ();
		PanelManagerScript.OnEscape += Close;
	}

	void Start () {
		
	}

	void OnDestroy () {
		// The event is static, so it must be unsubscribed here, or it would keep calling Close on
		// this destroyed object.
		PanelManagerScript.OnEscape -= Close;
	}

	public void Show () {
		myAnimator.Play ("popUpPanelUpgrade",0,0f);
		mainGO.SetActive (true);
	}

	public void Close () {
		mainGO.SetActive (false);
	}
}
