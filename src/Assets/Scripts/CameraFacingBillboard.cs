/*
 * Each LateUpdate, after the camera has moved, this aligns the object's up axis with the camera's
 * up. With reverse false its forward points opposite the camera's forward, back toward the camera;
 * with reverse true it points along the camera's forward.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;

	//true : enemy,tiles ; false : text
	public bool reverse;

	private Transform myTransform;
	private Transform cameraTransfom;

	
	void Awake()
	{
		if (m_Camera == null)
		{
			m_Camera = Camera.main;
		}
		cameraTransfom = m_Camera.transform;
		
		myTransform = transform;
	}
	
	void LateUpdate()
	{
		if (m_Camera != null && reverse==false)
		{
			myTransform.LookAt(myTransform.position + cameraTransfom.rotation * Vector3.back,
			                   cameraTransfom.rotation * Vector3.up);
		}else{
			myTransform.LookAt(myTransform.position - cameraTransfom.rotation * Vector3.back,
			                   cameraTransfom.rotation * Vector3.up);
		}
	}
}
