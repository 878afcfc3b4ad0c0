/*
 * Holds a projectile at a mount point and later launches it. TakeProjectile must run before
 * FireProjectile, because it stores the projectile's script, rigidbody and collider, freezes its
 * physics, disables its collider and parents it here. FireProjectile reverses each of those steps
 * and then pushes the projectile away.
 */
using UnityEngine;

public class PlayerProjectileScript : MonoBehaviour {
    public bool projectileOn;
    public Transform posProjectile;

    Rigidbody proRigid;
    SphereCollider sphereCollider;

    GameObject myPro;
    ProjectilScript projectileScript;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void TakeProjectile(GameObject projectile) {
        projectileOn = true;
        myPro = projectile;
        projectileScript = myPro.GetComponent<ProjectilScript>();

        proRigid = myPro.GetComponent<Rigidbody>();
        proRigid.isKinematic = true;

        sphereCollider = myPro.GetComponent<SphereCollider>();
        sphereCollider.enabled = false;

        myPro.transform.position = posProjectile.position;
        myPro.transform.parent = transform;
    }

    public void FireProjectile() {
        projectileOn = false;
        projectileScript.LateAllowTaken();
        sphereCollider.enabled = true;

        myPro.transform.parent = null;
        proRigid.isKinematic = false;
        // The push is mainly forward along the mount, 1500 forward plus 100 up, which gives a
        // slight upward arc.
        proRigid.AddForce(posProjectile.up * 100 + posProjectile.forward * 1500);
    }
}
