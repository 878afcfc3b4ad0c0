/*
 * Starts the level: a Player-tagged entry before the LevelData timer is running plays the pistol
 * sound, the particles and the fire animation, then starts the timer.
 */
using UnityEngine;

public class StartScript : MonoBehaviour {

    public Animator gunAnim;
    public ParticleSystem playParticles;
	AudioSource pistolAudio;
	private LevelDataScript levelData;

	// Use this for initialization
	void Awake () {
		levelData = GameObject.Find ("LevelData").GetComponent<LevelDataScript> ();
		pistolAudio = GetComponent<AudioSource> ();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && !levelData.TimerStart) {
			pistolAudio.Play ();
			playParticles.Play ();
			gunAnim.Play ("fire");
			levelData.StartTimer ();
		}
	}
}
