/*
 * One-shot end-of-level switch: when the player first enters the trigger, it shows smoke, plays
 * the press animation and stops the level timer. About 0.4 s later it calls EndLevel. The pushed
 * flag blocks any further presses.
 */
using UnityEngine;
using Firebase.Analytics;

public class ButtonStopScript : MonoBehaviour {

	public Animator myAnimator;

	public MeshRenderer buttonMesh;
	public Material redMaterial;

	public GameObject goSmoke;

	private LevelDataScript levelData;
	private bool pushed = false;
	private bool CanBePushed = true ;

	void Awake () {

		//on trouve les objets pour chaque variable qui le nécessite

		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();

	}

	
	void Start (){
		
	}

	public void ChangeColor(){
		CanBePushed=true ;
		buttonMesh.material=redMaterial;
	}


	void OnTriggerEnter(Collider other){
		if (pushed ||!CanBePushed)
			return ;
		if (other.tag=="Player"){
			goSmoke.SetActive(true) ;
			pushed = true ;
			myAnimator.Play("button_anim");
			levelData.StopTimer();
			Invoke("LateEnd",0.4F);
		}
	}

	void LateEnd(){
		levelData.EndLevel();
	}
}
