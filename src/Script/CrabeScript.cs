/*
 * Drives one crab enemy: it chases the player once they come within detection range and hurts the
 * player on contact. It dies when the player lands on it from above, or when another script calls
 * one of its death methods. FixedUpdate moves it and switches it into and out of attack, Update
 * turns the die state into the death sequence, and OnTriggerEnter uses CheckKill's height test to
 * choose between a stomp and a hit. A boss takes stomps through HitBoss. Deaths are reported to
 * the LevelDataScript, MissionsLevelScript and EventLevelScript objects that Awake finds by name.
 */
using UnityEngine;
using System.Collections;

public class CrabeScript : MonoBehaviour
{
    public enum state
    {
        idle,
        walk,
        attack,
        die
    }

    private BoxCollider my_collider;

   
    public Animator animator;

    public Shader shaderGrey;
    public Shader normalShader;
    public Renderer rend;
    public ParticleSystem sleep_particles;

    /// <summary>
    /// Set by Update the first time the die state is seen, so go_die starts only once and Update
    /// does nothing afterwards.
    /// </summary>
    private bool die;
    private PlayerController player;
    private Transform playerTransform;
    private Rigidbody rb;
    private MissionsLevelScript missions;
    public ParticleSystem die_particles;
    public ParticleSystem move_particles;
    public state curr_state;
    /// <summary>
    /// Divisor of the collider height in CheckKill: a larger value lowers how far the player must
    /// be above this crab's pivot to count as a stomp.
    /// </summary>
    public float valueTouch = 5.0f;
    public float speed = 5.0f;
    /// <summary>
    /// These are world-unit distances from this crab to the player: a chase starts inside
    /// distance_detection and, once attacking, ends only beyond distance_stop_follow.
    /// </summary>
    public float distance_detection = 8.0f;
    public float distance_kill = 1.5f;
    public float distance_stop_follow = 15.0f;
    /// <summary>
    /// Multiplied by deltaTime to give the Slerp factor when turning toward the player, so a higher
    /// value turns faster.
    /// </summary>
    public float damping = 6.0f;

    public GameObject goldCanvas;

    public GameObject aggro;

    public EventLevelScript eventLevel;

    public AudioSource[] clipDie;
    public AudioSource surpriseSounds;

    public GameObject emptyGO;

    public bool boss;

    public ParticleSystem particleHit;

    /// <summary>
    /// Static, so one count is shared by all crabs; each Awake adds one.
    /// </summary>
    public static int nbr = 0;


    public GameObject magnet;

    public bool disabled = false;
    /// <summary>
    /// Stomps taken by a boss; HitBoss calls Die once this reaches 3.
    /// </summary>
    int countBoss = 0;

    /// <summary>
    /// True from the start of a chase until ReadyAttack runs 0.25 s later; while it is set, the
    /// crab neither moves nor turns.
    /// </summary>
    private bool surprised;

    private LevelDataScript levelData;

    private Collider myCollider;
    private Rigidbody myRigidbody;
    private GameObject move_particlesGO;
    private GameObject particleHitGO;

    private Transform myTransform;

    public bool debug = false;
    private Vector3 distancePlayer;



    void Awake() {
       my_collider = GetComponent<BoxCollider>();

        // Without an object named Voulpy, debug is forced on, and that makes FixedUpdate skip all
        // chasing.
        if (GameObject.Find("Voulpy"))
        {
            player = GameObject.Find("Voulpy").GetComponent<PlayerController>();
            playerTransform = player.transform;
        }
        else
            debug = true;

        myCollider = GetComponent<Collider>();
        myRigidbody = GetComponent<Rigidbody>();
        myTransform = GetComponent<Transform>();
        if (GameObject.Find("LevelData"))
            levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        rb = GetComponent<Rigidbody>();
        if (GameObject.Find("Missions"))
        {
            missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
        }
        // move_particles and particleHit must be assigned in the Inspector, because their
        // GameObjects are read here.
        move_particlesGO = move_particles.gameObject;
        particleHitGO = particleHit.gameObject;
        nbr++;
    }

    void Start () {
	
	}

    private bool CheckPlayerAbove()
    {
        // The margin is a fifth of the box collider's height: with a height of 2, the player must
        // be more than 0.4 above this crab's y.
        return (playerTransform.position.y - (my_collider.size.y / 5) > myTransform.position.y);
    }
	
	// Update is called once per frame
	void Update () {
        if (die)
            return;

        // Die, DieBonus and DieFromElement set this state; the die flag makes sure the animation
        // and the go_die coroutine start only once.
        if (curr_state == state.die)
        {
            move_particlesGO.SetActive(false);
            die = true;
            animator.SetBool("die", true);
            StartCoroutine(go_die());
        }
        else if (player && player.dead) {
            // A dead player sends an attacking crab back to idle.
            if (curr_state != state.idle) {
                animator.SetBool("attack", false);
                move_particlesGO.SetActive(false);
                curr_state = state.idle;
            }
        }


        // A red line means the player is high enough to stomp this crab; a yellow line means
        // contact would hurt the player instead.
        if (debug && player && CheckKill(player.GetComponent<CharacterController>()))
        {
            Debug.DrawLine(transform.position, player.transform.position, Color.red);
        }
        else if (debug && player)
        {
            Debug.DrawLine(transform.position, player.transform.position, Color.yellow);
        }
    }

    public void DisableEnemy() {
        rend.material.shader = shaderGrey;
        sleep_particles.Play();
        disabled = true;
        // Disabling the component stops Update and FixedUpdate, and OnTriggerEnter checks enabled,
        // so a sleeping crab ignores the player.
        this.enabled = false;
    }

    public void EnableEnemy()
    {
        disabled = false;
        rend.material.shader = normalShader;
        sleep_particles.Stop();
        this.enabled = true;
    }

    void FixedUpdate()
    {
        if (debug)
            return;

        if (curr_state == state.die)
            return;

        if (!player.dead)
        {
            distancePlayer = playerTransform.position - myTransform.position;
            // Once the crab is attacking, the detection distance no longer matters; only
            // distance_stop_follow below ends the chase.
            if (distancePlayer.magnitude < distance_detection || curr_state == state.attack)
            {
                move_particlesGO.SetActive(true);

                // On entering attack the crab pauses while surprised, plays the surprise sound,
                // and resumes when ReadyAttack clears the flag.
                if (curr_state != state.attack) {
                    curr_state = state.attack;
                    surprised = true;
                    surpriseSounds.Play();
                    Invoke("ReadyAttack", 0.25F);
                }

                animator.SetBool("attack", true);

                // The target uses this crab's own height, so LookRotation turns it only around the
                // vertical axis.
                Vector3 playerPosition = new Vector3(playerTransform.position.x, myTransform.position.y, playerTransform.position.z);

                if (!surprised)
                {
                    // The crab moves along its current facing rather than straight at the player,
                    // so the Slerp below steers it gradually.
                    rb.MovePosition(transform.position + transform.forward * speed * Time.deltaTime);

                    if (distance_stop_follow < distancePlayer.magnitude)
                    {
                        move_particlesGO.SetActive(false);
                        curr_state = state.idle;
                        animator.SetBool("attack", false);
                    }

                    Quaternion rotation = Quaternion.LookRotation(playerPosition - myTransform.position);
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, Time.deltaTime * damping);
                }
            }
        }
    }

    void ReadyAttack() {
        surprised = false;
    }


    IEnumerator go_die()
    {
        // The wait lets the die animation start before the particles, the gold popup and one gold
        // of loot appear; the crab is hidden 0.5 s later.
        yield return new WaitForSeconds(0.3f);
        Instantiate(die_particles, myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        Instantiate(goldCanvas, myTransform.position + new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        levelData.lootGold(1, false);
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {

        // Trigger callbacks still reach a disabled MonoBehaviour, so this return keeps a sleeping
        // crab from being stomped or hurting the player.
        if (!this.enabled)
            return;

        if (curr_state == state.die)
            return;

        if (other.gameObject.tag == "Player" && curr_state != state.die)
        {
            // A stomp kills a normal crab or counts as one hit on a boss; any other contact hurts
            // the player when CheckHit allows it.
            if (CheckKill(other))
            {
                if (boss)
                    HitBoss(other.transform); 
                else
                    Die();
            }
            else
            {
                if (player.CheckHit())
                {
                    player.hit(false, transform.name);
                    animator.SetBool("attack", false);
                    // After 0.3 s, LetsDance makes the crabs nearby play their winning pose.
                    Invoke("LetsDance", 0.3f);
                    animator.CrossFade("Attack", 0.3f);
                    curr_state = state.idle;
                    move_particlesGO.SetActive(false);
                }
            }
        }


    }

    public void PartyAllNight()
    {
        animator.CrossFade("Winning_Pose", 0.3F);
    }

    void LetsDance() {
        // The mask 1 << 15 selects colliders on layer 15 within 20 units, and this can include the
        // crab itself.
        Collider[] crabeArray = Physics.OverlapSphere(myTransform.position, 20.0f, 1 << 15);

        for (int i = 0; i < crabeArray.Length; i++) {
            crabeArray[i].SendMessage("PartyAllNight");
        }
    }

    /// <summary>
    /// Receives the player's transform on a stomp, or the crab's own transform from DieBonus and
    /// DieFromElement; it is used to place the hit particles.
    /// </summary>
    void HitBoss(Transform transformTarget) {
        countBoss++;
        particleHitGO.SetActive(true);
        particleHit.transform.position = transformTarget.position;
        animator.SetBool("attack", false);
        Touch();
     
        if (countBoss >= 3)
            Die();
    }

    void Touch() {
        clipDie[Random.Range(0, clipDie.Length)].Play();
        animator.CrossFade("Hit", 0.3f);
        player.jump_on_enemy();
    }


    bool CheckDirection()
    {
        Vector3 direction = playerTransform.position - transform.position;
        Vector3 forward = myTransform.TransformDirection(Vector3.forward);
        float dotProduct = Vector3.Dot(forward, direction.normalized);
        if (dotProduct > 0.9f)
        {
            return true;
        }

        return true;
    }

    bool CheckKill(Collider other)
    {
        // Example: with size.y 2 and valueTouch 5 the margin is 0.4, so a player at y 1.5 over a
        // crab at y 1 is a stomp (1.1 > 1).
        return (other.transform.position.y - (my_collider.size.y / valueTouch) > myTransform.position.y);
    }

    public void Die() {
        if(eventLevel)
            eventLevel.ActionEvent();
        clipDie[Random.Range(0, clipDie.Length)].Play();
        // Update turns this state into the death sequence; the lines below switch off collision
        // and physics so that no further trigger reaches the crab.
        curr_state = state.die;
        if (!boss)
        {
            // Missions are told only for a non-boss crab, and only when the player has
            // activeGrounder set.
            if (player.activeGrounder)
                missions.MonsterTNTDead();
            levelData.MonsterDead();
        }
        else
            levelData.BossDie();
        magnet.SetActive(false);
        myCollider.enabled = false;
        myRigidbody.isKinematic = true;
        animator.SetBool("attack", false);
        player.jump_on_enemy();
    }

    /// <summary>
    /// Unlike Die, this plays no sound and does not bounce the player; for a boss it counts as a
    /// single hit.
    /// </summary>
    public void DieBonus()
    {
        if (eventLevel)
            eventLevel.ActionEvent();
        if (curr_state == state.die)
            return;

        if (boss)
            HitBoss(this.transform);
        else {
            curr_state = state.die;
            if (!boss)
                levelData.MonsterDead();
            else
                levelData.BossDie();
            magnet.SetActive(false);
            myCollider.enabled = false;
            myRigidbody.isKinematic = true;
            animator.SetBool("attack", false);
        }
    }

    /// <summary>
    /// Works like DieBonus but reports through MonsterDeadElement, and it also runs when curr_state
    /// is already die.
    /// </summary>
    public void DieFromElement() {
        if (eventLevel)
            eventLevel.ActionEvent();

        if (boss)
            HitBoss(this.transform);
        else
        {
            curr_state = state.die;
            levelData.MonsterDeadElement();
            magnet.SetActive(false);
            myCollider.enabled = false;
            myRigidbody.isKinematic = true;
            animator.SetBool("attack", false);
        }
    }
}
