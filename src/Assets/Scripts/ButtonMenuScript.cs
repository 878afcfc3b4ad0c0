/*
 * Tab button: Show cross-fades to the pop state and sets the background to color[1], and Reset
 * returns to idle and color[0], so color needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class ButtonMenuScript : MonoBehaviour {

	public Image background;
	public Color[] color;

	private Animator myAnimator;

	private Vector3 posIcon;
	private Vector3 posText;

	void Awake () {
		myAnimator = GetComponent<Animator>();
	}

	void Start(){
	
	}

	void Update(){

	}

	public void Show(){
		myAnimator.CrossFade("buttonOngletPop",0.2F);
		background.color=color[1];
	}
	
	public void Reset(){
		// The animator is cross-faded only while this component is enabled, but the colour is
		// reset either way.
		if(enabled){
			myAnimator.CrossFade("buttonOngletIdle",0.2F);
		}
		background.color=color[0];
	}
	
}
