using UnityEngine;
using UnityEngine.UI;

public class ForceUppercaseScript : MonoBehaviour {


    void Awake() {
    }

	// Use this for initialization
	void Start () {
        Text component = GetComponent<Text>();
        component.text = component.text.ToUpper();
	} 
	
	// Update is called once per frame
	void Update () {
	
	}
}
