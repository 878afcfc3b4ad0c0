using UnityEngine;

public class ShowShapeScript : MonoBehaviour {
	private Transform 	voulpy;

	// Use this for initialization
	void Awake () {
		voulpy = GameObject.Find ("Voulpy").transform;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void LateUpdate () {
	
	}

	void FixedUpdate () {
	
	}
}
