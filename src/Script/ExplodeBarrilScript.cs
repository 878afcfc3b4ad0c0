/*
 * Breaks a barrel once when the Player enters its trigger, playing sound, particles and the
 * BarrilDie animation, then after 0.2 seconds optionally grants gold through LevelDataScript.
 * Awake finds scene objects named LevelData, gold_sounds and box_sound, replacing any assigned
 * audio sources.
 */
using UnityEngine;

public class ExplodeBarrilScript : MonoBehaviour {

    public ParticleSystem explodeParticles;
    public GameObject goldCanvas;
    public GameObject goldCanvasFive;

    public Animator anim;

    public AudioSource barrilExplode;

    public AudioSource gold;
    public bool reward = true;

    private LevelDataScript levelData;

    private bool onlyOnce;

    /// <summary>
    /// Shared across every barrel and raised once per instance in Awake.
    /// </summary>
    private static int nbr = 0;
    // Use this for initialization
    void Awake () {
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        gold = GameObject.Find("gold_sounds").GetComponent<AudioSource>();
        barrilExplode = GameObject.Find("box_sound").GetComponent<AudioSource>();
        nbr++;
    }

    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        if (onlyOnce)
            return;

        if (other.gameObject.tag == "Player") {
            // Set before the effects so later entries are ignored.
            onlyOnce = true;
            barrilExplode.Play();
            Instantiate(explodeParticles, transform.position + new Vector3(0, 0.7f, 0), Quaternion.identity);
            anim.Play("BarrilDie");
            if (reward)
                Invoke("LateReward", 0.2f);
        }
    }

    public void LateReward() {
        // Range gives 0 to 99: values 21 to 99 (79 in 100) award 1 gold, 0 to 20 (21 in 100) award
        // 5.
        int hazard = Random.Range(0, 100);

        if (hazard > 20)
        {
            Instantiate(goldCanvas, transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
            gold.Play();
            levelData.BoxExplode();
            levelData.lootGold(1, false);
        }
        else {
            Instantiate(goldCanvasFive, transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
            gold.Play();
            levelData.BoxExplode();
            levelData.lootGold(5, false);
        }
    }
}
