using UnityEngine;

public class TestScript : MonoBehaviour {

	public Transform test;

	public SphereCollider my_collider;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(test.position.y + my_collider.radius / 5 > transform.position.y){
			Debug.DrawLine (transform.position, test.position, Color.yellow);
		}
		else{
			Debug.DrawLine (transform.position, test.position, Color.red);
		}
	}
}
