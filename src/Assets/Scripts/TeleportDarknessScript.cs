/*
 * A Player-tagged entry switches the lights and the darkness particles according to active, then
 * moves the player and the camera to the destination points through ForceTeleport. GetBackLight
 * brings back the original light and turns the other light and the particles off.
 */
using UnityEngine;

public class TeleportDarknessScript : MonoBehaviour
{
    public Transform destination;
    public Transform destination_camera;

    public GameObject currLight;
    public GameObject newLight;
    public GameObject particles;
    public bool active;
    public ParticleSystem particlesTeleport;

    void Start()
    {}

    void Update()
    {}

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            if (active) {
                currLight.SetActive(false);
    			newLight.SetActive(true);
    			particles.SetActive (true);
            } else {
                currLight.SetActive(true);
    			newLight.SetActive(false);
    			particles.SetActive (false);
            }
            // A zero-delay Invoke plays the teleport particles after this handler returns, and so
            // after ForceTeleport.
            Invoke("lateParticles", 0);
            other.GetComponent<PlayerController>().ForceTeleport(destination.position, destination_camera.position);
        }
    }

    public void GetBackLight() {
		currLight.SetActive(true);
		newLight.SetActive(false);
		particles.SetActive (false);
    }

    private void lateParticles() {
        particlesTeleport.Play();
    }
}
