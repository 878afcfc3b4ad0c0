using UnityEngine;

public class CancelModCamScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(enabled==false){return;}
		if (other.tag == "Player")
		{
			other.GetComponent<PlayerController>().CancelCamMod();		
		}
		
	}
}
