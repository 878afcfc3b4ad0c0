using UnityEngine;

public class PanelManagerScript : MonoBehaviour {
	/* So that we know from anywhere if one window is open or not */
	public static bool open;
	public delegate void CloseAll ();
	public static event CloseAll OnEscape;

	public static bool alwaysHide;

	void Awake () {
		// This keeps OnEscape non-empty, so invoking it in Update does not throw.
		OnEscape += NoNull;

		alwaysHide = false;
	}

	void Start () {
		
	}

	void OnDestroy () {
		OnEscape -= NoNull;
	}

	void NoNull () {}

	/* Every window has to close with the escape key */
	void Update () {
		// While this is set, escape closes nothing.
		if(alwaysHide) {
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnEscape();
		}	
	}
}
