/*
 * Collectible. The first time a Player-tagged collider enters, it reports the pickup to
 * LevelDataScript, hides the circle and plays the particles and the shared gold sound.
 */
using UnityEngine;

public class CirclePlaneScript : MonoBehaviour
{
	public GameObject goCircle;
	public ParticleSystem particles;
	private LevelDataScript levelData;
	bool taken=false;
	public AudioSource sound;

	void Awake()
	{
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
		sound = GameObject.Find("gold_sounds").GetComponent<AudioSource>();
	}


	void Start()
	{
	
	}

	void Update()
	{
		
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.tag == "Player")
		{
			// The taken flag keeps later entries from counting the same circle twice.
			if(!taken)
			{
				taken=true;
				levelData.LootCircle();
				goCircle.SetActive(false);
				particles.Play();
				sound.Play();
			}
		}
	}
}
