/*
 * While a collider is inside this trigger, pulls the player toward this object on each physics
 * step whenever it is off the ground, rising or falling. Landing ends the pull until the trigger
 * is entered again.
 */
using UnityEngine;

public class MagnetWallScript : MonoBehaviour {

    public CharacterController player;
    public bool inside;
    public float speed;
    private Transform playerTransform;
    private Transform myTransform;

    void Awake()
    {

        if (GameObject.Find("Voulpy"))
        {
            player = GameObject.Find("Voulpy").GetComponent<CharacterController>();
            playerTransform = player.GetComponent<Transform>();
        }

        myTransform = GetComponent<Transform>();

    }
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (!inside)
            return;

        if (!player.isGrounded)
        {
            // Each step covers Time.deltaTime × speed of the remaining gap, so the pull eases off
            // as the player nears.
            playerTransform.position = Vector3.Lerp(player.transform.position, myTransform.position, Time.deltaTime * speed);

        }
        else
            inside = false;
    }
    void OnTriggerEnter(Collider other)
    {
        inside = true;
    }

    void OnTriggerExit(Collider other)
    {
        inside = false;
    }
}
