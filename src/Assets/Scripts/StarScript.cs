/*
 * The first entry by a Player-tagged collider named Voulpy plays the sound, crossfades to
 * catch_stars, stores "stars_" plus value as 1 and hides the star two seconds later.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {

	public AudioClip sound;

	public int value;

	public Material grey_material;

	private Animator animator;

	private bool once;
	// Use this for initialization
	void Awake () {
		animator = GetComponentInChildren<Animator> ();
	}
	
	void Start () {
		
	}
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag != "Player" || other.name != "Voulpy" || once) {
			return;
		}
		once = true;
        AudioSource.PlayClipAtPoint(sound, Camera.main.transform.position, 0.5f);
        animator.CrossFade("catch_stars", 0.3f);
        PlayerPrefs.SetInt("stars_" + value, 1);
        Invoke("hideStars", 2);
    }

    void hideStars()
    {
        gameObject.SetActive(false);
    }
}
