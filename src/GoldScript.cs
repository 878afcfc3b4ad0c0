/*
 * Makes a collectible that the player picks up and credits to the scene's LevelDataScript. Awake
 * looks up shared scene objects, picks a sound by value, adds plain gold to a static total, and
 * hides an emerald already saved as collected in PlayerPrefs. A value-1 pickup is pulled toward
 * the magnet transform once the player touches it, and is looted in FixedUpdate when close enough.
 * Other values are looted at once in OnTriggerEnter and hidden two seconds later.
 */
using UnityEngine;

public class GoldScript : MonoBehaviour {
    public int value;
    public float delay;
    public AudioSource audioSource;
    public Animator goldAnim;
    public ParticleSystem goldParticles;
    public GameObject goldModel;
    public Rigidbody rb;
    public GameObject goldCanvas;
    public bool nitroGold;
    public int idEmerald;
    private GameObject myGo;
    /// <summary>
    /// Static, so one total is shared by every instance and nothing here resets it; it sums the
    /// value of plain gold created, not collected.
    /// </summary>
    private static int nbrGold=0;
    LevelDataScript levelData;
    bool taken;
    Transform myTransform;
    public bool emerald;
    bool inside;
    Transform magnet;
    /// <summary>
    /// Set when no "check_behind_obj" exists; FixedUpdate then skips all magnet movement.
    /// </summary>
    bool debug;
    // Use this for initialization
    void Awake () {
        levelData=GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        myGo = transform.gameObject;
        if (GameObject.Find("check_behind_obj"))
        {
            magnet = GameObject.Find("check_behind_obj").GetComponent<Transform>();
        } else
        {
            debug = true;
        }
        inside = false;
        rb = GetComponent<Rigidbody>();
        myTransform = GetComponent<Transform>();
        if (value == 1){
            audioSource = GameObject.Find("gold_sounds").GetComponent<AudioSource>();
        } else
        {
            audioSource = GameObject.Find("goldbig_sound").GetComponent<AudioSource>();
        }

        if (!nitroGold && !emerald )
        {
            nbrGold += value;
        }

        // The key joins level, "level" and idEmerald, so level 3 with id 2 gives "3level2"; a
        // stored 1 means it was already taken.
        if (emerald && PlayerPrefs.GetInt(levelData.level + "level" + idEmerald, 0) == 1)
        {
            gameObject.SetActive(false);
            return;
        }

    }

    void Start()
    {
        // Adding delay staggers when each pickup's animator starts.
        Invoke("ActivateAnim", 0.1f+delay);
    }
  
        
    
    void FixedUpdate () {
        if (debug)
        {
            return;
        }
        if (inside) {
            Vector3 direction = (magnet.transform.position - myTransform.position).normalized;
            // Moves 14 units per second toward the magnet, since Time.deltaTime in FixedUpdate is
            // the fixed step.
            rb.MovePosition(myTransform.position + direction * 14*Time.deltaTime);
            // Setting taken and clearing inside stops any second loot of the same pickup.
            if ((magnet.position - myTransform.position).magnitude < 1.4) {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
                taken = true;
                inside = false;
                goldParticles.Play();
                audioSource.Play();
                if (nitroGold) {
                    levelData.lootNitro(value);
                }
                else if (!emerald)
                {
                    levelData.lootGold(value,true);
                } else if (emerald)
                {
                    LootEmerald();
                }
                goldModel.SetActive(false);
            }
        }
    }

    void LootEmerald()
    {
        // Saving the key makes Awake hide this emerald on later loads.
        PlayerPrefs.SetInt(levelData.level + "level" + idEmerald, 1);
        levelData.LootEmerald();
        Instantiate(goldCanvas, myTransform.position+new Vector3(0.5f,-0.3f,0), Quaternion.identity);
    }

    void ActivateAnim()
    {
        goldAnim.enabled = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !taken &&value == 1)
        {
            // Detaching from the parent lets the rigidbody move in world space instead of
            // following the parent.
            rb.isKinematic = false;
            inside = true;
            myTransform.parent=null;
        } else if (other.gameObject.tag == "Player" && !taken && value != 1) {
            Instantiate(goldCanvas,myTransform.position + new Vector3(0.5f,-0.3f,0),Quaternion.identity);
            taken = true;
            goldParticles.Play();
            audioSource.Play();
            if (nitroGold)
            {
                levelData.lootNitro(value);
            }
            else
            {
                levelData.lootGold(value, true);
            }
            goldModel.SetActive(false);
            // The wait lets the particles and sound play before the whole object is deactivated.
            Invoke("LateHide", 2);
           
        }
    }

    void LateHide()
    {
        myGo.SetActive(false);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && !taken)
        {
        
        }
    }
}
