/*
 * Shows one of three bonus panels on request; closing plays each enabled animator's closing clip,
 * reactivates the controller object, hides the jump image and deactivates every panel three
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBonusManagerScript : MonoBehaviour {
	public GameObject[] panels;
	public Animator[] animator;

	private GameObject controller;
	private Image jumpImg;
	

	void Awake(){
		jumpImg = GameObject.Find ("jump").GetComponent<Image> ();
		controller = GameObject.Find ("Canvas_controller");
		
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		
	}


	/// <summary>
	/// Both arrays need at least three entries, since indices 0 to 2 are read.
	/// </summary>
	public void RemoveGameobject(){
		if (animator [0].isActiveAndEnabled) {
			animator [0].Play ("ClosePopBonus");
		}
		if (animator [1].isActiveAndEnabled) {
			animator [1].Play ("ClosePopBonus");
		}
		if (animator [2].isActiveAndEnabled) {
			animator [2].Play ("ClosePopBonus");
		}
		controller.SetActive (true);
		jumpImg.color = new Color (0, 0, 0, 0);
		// The delay lets the closing clips play before the panels deactivate, and the string must
		// match LateHide's name.
		Invoke ("LateHide", 3.0f);

	}

		public void ShowNitroPanel(){
				panels [2].SetActive (true);
		}

		public void ShowTntPanel(){
				panels [1].SetActive (true);
		}

		public void ShowPlaneurPanel(){
				panels [0].SetActive (true);
		}

		private void LateHide(){
				panels [0].SetActive (false);
				panels [1].SetActive (false);
				panels [2].SetActive (false);
		}



}
