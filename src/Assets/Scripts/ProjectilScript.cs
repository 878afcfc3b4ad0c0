/*
 * A pickup that the player's projectile component takes on first touch. LateAllowTaken lets it be
 * picked up again after 0.2 seconds.
 */
using UnityEngine;

public class ProjectilScript : MonoBehaviour {

    /// <summary>
    /// Set on pickup, so overlapping trigger events hand it over only once.
    /// </summary>
    private bool taken;

	void Start () {
	
	}
	

	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!taken)
            {
                taken = true;
                other.GetComponent<PlayerProjectileScript>().TakeProjectile(gameObject);
            }
        }
    }

    public void LateAllowTaken()
    {
        Invoke("CanBeTaken", 0.2f);
    }

    void CanBeTaken()
    {
        taken = false;
    }
}
