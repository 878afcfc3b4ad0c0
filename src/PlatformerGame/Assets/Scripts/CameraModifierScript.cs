/*
 * Trigger volume that passes curr_mod, a z limit and its own position to the CameraFollowScript on
 * the Main Camera when the Player-tagged object named Voulpy enters.
 */
using UnityEngine;

public class CameraModifierScript : MonoBehaviour
{
	
	
	private CameraFollowScript camera_transform;
	
	//camera option
	public float z_max = 0f;
	public CameraFollowScript.cam_modifier curr_mod;
	
	// Use this for initialization
	void Awake()
	{
		camera_transform = GameObject.Find("Main Camera").GetComponent<CameraFollowScript>();
		// The z limit sits 10 units below this trigger's own z.
		z_max = transform.position.z-10f;
	}
	
	
	void Start()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && other.name == "Voulpy")
		{			
			camera_transform.change_camera(curr_mod,z_max,transform.position);
		}
	}
}
