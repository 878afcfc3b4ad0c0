/*
 * Moves the camera each frame toward the object named "Voulpy", easing each axis with SmoothDamp.
 * The x and z targets shift by offset_cam according to curr_focus and curr_plat, and y is followed
 * only while follow_y is set. change_camera picks a mode that sets the target rotation, the height
 * offset and whether z is held near a fixed z_max. Awake caches the camera, the target and its
 * CharacterController, which Update then reads every frame. ChangeCameraPosition teleports the
 * camera and pauses Update for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraFollowScript : MonoBehaviour
{
	
	private Transform target;
	public float smoothTime = 0.3f;
	/// <summary>
	/// Update overwrites this before each use (0.4, 0.2 or 0.8), so the inspector value never takes
	/// effect.
	/// </summary>
	public float smoothTime_y = 1f;
	private CharacterController player_controller;
	private Camera my_camera;
	/// <summary>
	/// When true, z heads toward z_max plus side drift instead of the target's z, and the side
	/// focuses shift x by the full offset_cam.
	/// </summary>
	public bool zmax_enabled=false;
	/// <summary>
	/// SmoothDamp keeps per-axis velocity state in these fields between frames; they persist across
	/// teleports and mode changes.
	/// </summary>
	private float xVelocity = 0.0f ;
	private float yVelocity = 0.0f ;
	private float zVelocity = 0.0f ;
	private float z_max = 0.0f ;
	private float offset_z_side;
	public bool follow_y = true;
	public float speed_rot=3f;
	public float speed_rot_2d=3f;
	/// <summary>
	/// Target position recorded by change_camera; z drift in the fixed-z modes is measured from it.
	/// </summary>
	private Vector3 save_last_pos_mod;
	/// <summary>
	/// Eased toward new_offset_y every frame, so height changes from change_camera appear
	/// gradually.
	/// </summary>
	public float offset_y = 9f;
	public float offset_z = -11f;
	public float offset_cam=3f;
    /// <summary>
    /// Update handles only none and right; with any other value newPosition_x, and z outside the
    /// fixed-z modes, keep last frame's values.
    /// </summary>
    public enum plat_mod
    {
        none,
        right,
        left,
        up,
        down,
        front,
        back,
    };



    public enum cam_modifier
	{
		front,
		side,
		_2d,
		slide
	};

	private Quaternion from_rot;
	private Quaternion to_rot;
	private float new_offset_y;

	public enum focus
	{
		middle,
		left,
        right,
        top,
        down,
        down_left,
        down_right,
        top_left,
        top_right
    };
	
	/// <summary>
	/// Snaps straight to the target plus offsets and returns early, skipping rotation and height
	/// easing.
	/// </summary>
	public bool perfectFollow = false;
	
	public bool forceRightFollow=false;
	public focus curr_focus=focus.middle;
	public plat_mod curr_plat = plat_mod.none;

    void Awake()
	{
		my_camera = GetComponent<Camera>();
		
		if(GameObject.Find ("Voulpy")){
			target = GameObject.Find ("Voulpy").transform;
		}
		
		from_rot = transform.rotation;
		to_rot = from_rot;
		new_offset_y = offset_y;
		
		if(GameObject.Find ("Voulpy")){
			player_controller  = GameObject.Find("Voulpy").GetComponent<CharacterController>();
		}
		
	}
	
	private bool tempStatic;
	/// <summary>
	/// tempStatic makes Update return at once, so smoothing does not pull the camera back until
	/// CancelStatic runs 0.1 seconds later.
	/// </summary>
	public void ChangeCameraPosition(Vector3 newPosition)
	{
		transform.position = newPosition;
		tempStatic = true;
		Invoke("CancelStatic",0.1f);
	}
	
	void CancelStatic(){
		tempStatic = false;
	}
	private float newPosition_x;
	private float newPosition_y;
	private float newPosition_z;
	void Update()
	{
		if (tempStatic){
			return;
		}
		// Viewport y runs from 0 at the bottom of the screen to 1 at the top.
		Vector3 target_pos = my_camera.WorldToViewportPoint(target.position);
		if(perfectFollow)
		{
			transform.position = new Vector3(target.position.x,target.position.y+offset_y,(target.position.z)+offset_z);
			return;
		}
		
		// Grounded gives 0.4 vertical smoothing; in the air a target above 0.9 or below 0.2 of the
		// screen height catches up faster at 0.2; otherwise it lags at 0.8.
		if(player_controller.isGrounded){
			follow_y=true;
			StopCoroutine("stop_follow");
			smoothTime_y = 0.4f;
		}else if(target_pos.y>0.9f || target_pos.y < 0.2f){
			follow_y = true;
			smoothTime_y = 0.2f;
		}else{
			smoothTime_y = 0.8f ;
		}
		

		float curr_speed = player_controller.velocity.magnitude;
		if(curr_plat == plat_mod.none){
			// Below speed 3 every focus centers on the target; for example, a focus of right at
			// speed 2 still aims x at the target itself.
			if(curr_focus == focus.middle || curr_speed<3f){
				newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x, ref xVelocity, smoothTime);
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z), ref zVelocity, smoothTime);
				}
			}else if(curr_focus == focus.top){
				newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x, ref xVelocity, smoothTime);
				if(!zmax_enabled){
					// With offset_cam 3 this adds 0, the same depth as middle; larger offset_cam
					// values move the camera toward the target.
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z+offset_cam-3f), ref zVelocity, smoothTime);
				}
			}else if(curr_focus == focus.down){
				newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x, ref xVelocity, smoothTime);
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z-offset_cam), ref zVelocity, smoothTime);
				}
			}else if(curr_focus == focus.down_left){
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z-offset_cam), ref zVelocity, smoothTime);
					// With offset_cam 3 the x aim is 1.5 left of the target, or 3 left when
					// zmax_enabled.
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam, ref xVelocity, smoothTime);				
				}
			}else if(curr_focus == focus.left){
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z), ref zVelocity, smoothTime);
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam, ref xVelocity, smoothTime);				
				}
			}else if(curr_focus == focus.down_right){
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z-offset_cam), ref zVelocity, smoothTime);
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam, ref xVelocity, smoothTime);				
				}
			}else if(curr_focus == focus.right){
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z), ref zVelocity, smoothTime);
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam, ref xVelocity, smoothTime);				
				}
			}else if(curr_focus == focus.top_left){
				if(!zmax_enabled){
					// With offset_z -11 and offset_cam 3 the z aim is target z - 13.
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z+offset_cam-5f), ref zVelocity, smoothTime);
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x-offset_cam, ref xVelocity, smoothTime);				
				}
			}else if(curr_focus == focus.top_right){
				if(!zmax_enabled){
					newPosition_z = Mathf.SmoothDamp (transform.position.z, (target.position.z+offset_z+offset_cam-5f), ref zVelocity, smoothTime);
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam/2, ref xVelocity, smoothTime);
				}else{
					newPosition_x = Mathf.SmoothDamp (transform.position.x, target.position.x+offset_cam, ref xVelocity, smoothTime);				
				}
			}


        }else if (curr_plat == plat_mod.right)
        {
            if (!zmax_enabled)
            {
                newPosition_z = Mathf.SmoothDamp(transform.position.z, (target.position.z + offset_z), ref zVelocity, smoothTime);
                newPosition_x = Mathf.SmoothDamp(transform.position.x, target.position.x + offset_cam / 2, ref xVelocity, smoothTime);
            }
            else
            {
                newPosition_x = Mathf.SmoothDamp(transform.position.x, target.position.x + offset_cam, ref xVelocity, smoothTime);
            }
		}



        // Without follow_y, newPosition_y keeps its previous value and the camera height stays
        // fixed.
        if (follow_y)
		{
			newPosition_y = Mathf.SmoothDamp (transform.position.y, target.position.y+offset_y, ref yVelocity, smoothTime_y);
		}
		
		if(zmax_enabled)
		{
			// Example: with z_max 20 and the target moved 2 along z since change_camera, the z aim
			// is 20 + 1.4 = 21.4.
			Vector3 delta_from_mod = (target.position-save_last_pos_mod);
			offset_z_side = 0.7f*delta_from_mod.z;
			newPosition_z = Mathf.SmoothDamp (transform.position.z, z_max+offset_z_side, ref zVelocity, smoothTime);
		}

		transform.position = new Vector3 (newPosition_x, newPosition_y, newPosition_z);
		// Slerp by speed_rot * deltaTime each frame approaches to_rot gradually without a fixed
		// end time.
		transform.rotation = Quaternion.Slerp(transform.rotation,to_rot, speed_rot*Time.deltaTime);
		offset_y = Mathf.Lerp(offset_y,new_offset_y,Time.deltaTime*speed_rot_2d);
	}
	
	/// <summary>
	/// After half a second it clears follow_y; Update stops it by name whenever the player is
	/// grounded.
	/// </summary>
	IEnumerator stop_follow(){
		yield return new WaitForSeconds (0.5f);
		follow_y = false;
	}
	/// <summary>
	/// Records pos_mod as the drift origin. side, _2d and slide fix z near zmax and set rotation,
	/// height and easing speed. front releases z and tilts to 30 degrees. front leaves speed_rot_2d
	/// unchanged.
	/// </summary>
	public void change_camera(cam_modifier mod,float zmax,Vector3 pos_mod)
	{
		save_last_pos_mod=pos_mod;
		if (mod == cam_modifier.side)
		{
			speed_rot_2d = 1f;
			new_offset_y = 11f;
			zmax_enabled=true;
			z_max = zmax;
			from_rot = transform.rotation;
			to_rot = Quaternion.Euler (46, 0, 0);
		}
		else if(mod==cam_modifier.front)
		{	
			new_offset_y = 8f;
			zmax_enabled=false;
			from_rot = transform.rotation;
			to_rot = Quaternion.Euler (30, 0, 0);
		}else if(mod==cam_modifier._2d){
			speed_rot_2d = 12f;
			new_offset_y = 3f;
			zmax_enabled=true;
			z_max = zmax;
			from_rot = transform.rotation;
			to_rot = Quaternion.Euler (0, 0, 0);		
		}else if(mod==cam_modifier.slide){
			speed_rot_2d = 1f;
			new_offset_y = 4.46f;
			zmax_enabled=true;
			z_max = zmax;
			from_rot = transform.rotation;
			to_rot = Quaternion.Euler (46, 0, 0);			
		}
	}

    /// <summary>
    /// Only "right" sets a platform mode; any other string leaves curr_plat unchanged and prints a
    /// message.
    /// </summary>
    public void ForceFolllowPlatform(string dir)
    {
        if (dir == "right")
        {
            curr_plat = plat_mod.right;
        }
        else
        {
            print("bad name rename me");
        }
        
        
    }

    public void ClearFollowPlatform()
    {
        curr_plat = plat_mod.none;
    }


}
