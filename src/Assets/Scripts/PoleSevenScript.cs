/*
 * Lowers this pole the first time the player enters its trigger, passing its value to the platform
 * and showing any rewards. Subscribing to the level's delegate lets a level reset return the pole
 * to idle.
 */
using UnityEngine;

public class PoleSevenScript : MonoBehaviour {

    public int value;

    public Animator myAnimator;
    public GameObject rewards;

	public StopPlatformScript platformReady;

    public LevelDataScript levelData;

    /// <summary>
    /// Stops repeat triggers until ResetPole clears it.
    /// </summary>
    private bool played;



	void Start () {
        if (levelData)
            levelData.myMultiDelegate += ResetPole;
	}
	


	void Update () {
	
	}

    public void ResetPole()
    {
        played = false;
        myAnimator.Play("pole_idle");
    }

    void OnTriggerEnter(Collider other)
    {
        if (played)
            return;

        if (other.gameObject.tag == "Player")
        {
            played = true;
            myAnimator.Play("pole_down");
            platformReady.PotelPush(value);
            if(rewards)
                rewards.SetActive(true);
        }
    }
}
