/*
 * Counts ActionEvent calls and, once actionRequired is reached, runs ReactionEvent after delai
 * seconds: portal sound, rewards shown, animation played.
 */
using UnityEngine;

public class EventLevelScript : MonoBehaviour {


    public GameObject rewards;
    public int delai;
    public AudioClip clipPortal;
    public Animator myAnim;
    public string playAnim;

    private int actionReceived = 0;
    public int actionRequired = 3;
    
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void ActionEvent () {

        actionReceived++;

        // Not latched: with actionRequired 3, calls three and four each schedule a reaction.
        if (actionReceived >= actionRequired)
            Invoke("ReactionEvent", delai);

    }

    public void ReactionEvent()
    {
        AudioSource.PlayClipAtPoint(clipPortal, Camera.main.transform.position, 0.5f);

        if (rewards)
            rewards.SetActive(true);

        if (myAnim)
            myAnim.Play(playAnim);

    }
}
