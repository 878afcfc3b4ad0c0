using UnityEngine;

public class PoleScript : MonoBehaviour {
    public Animator myAnimator;
    public EventLevelScript eventLevel;

    bool played = false;


    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other) {
        if (played) return;

        if (other.gameObject.tag == "Player") {
            played = true;
            myAnimator.Play("pole_down");
            eventLevel.ActionEvent();
        }
    }
}
