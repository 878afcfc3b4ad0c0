/*
 * Puts an enemy to sleep and wakes it by swapping the shaders on its renderers, stopping its
 * animator and toggling the sleep particles. Start picks the awake shader from currShader.
 * DisableEnemy turns every renderer grey and sets sleep. EnableEnemy restores the chosen shader
 * and clears sleep.
 */
using UnityEngine;

public class SleepScript : MonoBehaviour {

	public ParticleSystem particlesSleep;
	public Renderer[] allRend;
	public bool sleep;
	public Animator myAnim;
	private Shader myShader;
	public enum type {normal,outline,rim};
	public type currShader;

	// Use this for initialization
	void Awake () {
		// Collects every MeshRenderer in the children only when none were assigned in the
		// Inspector.
		if (allRend.Length == 0) {
			allRend = GetComponentsInChildren<MeshRenderer> ();
		}
	}

	void Start(){
		if (currShader == type.normal) {
			myShader = RenderStaticScript.SHADER_NORMAL;
		}else if (currShader == type.outline) {
			myShader = RenderStaticScript.SHADER_NORMAL_OUTLINE;
		}else if (currShader == type.rim) {
			myShader = RenderStaticScript.SHADER_RIM_SPECULAR;
		}
	}
	
	public void DisableEnemy () {
		for (int i = 0; i < allRend.Length; i++) {
			allRend [i].material.shader = RenderStaticScript.SHADER_GREY;
        }
		if (myAnim) {
			myAnim.Play (0);
			// The animator restarts state 0 and is switched off 0.1 seconds later, so that state
			// is applied before it stops.
			Invoke ("LateDisable",0.1f);
		}
		particlesSleep.Play ();
		sleep = true;
    }

	private void LateDisable () {
		myAnim.enabled = false;
	}
	public void EnableEnemy () {
		for (int i = 0; i < allRend.Length; i++) {
			allRend [i].material.shader = myShader;
        }
		if (myAnim) {
			myAnim.enabled = true;
		}
        particlesSleep.Stop ();
		sleep = false;
    }

}
