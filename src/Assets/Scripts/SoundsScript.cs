/*
 * Plays one-shot and looping sound effects through one scene object, found by the name
 * SoundsManager and cached in a static field. One-shot clips play at the main camera's position.
 * Every play call first returns silently for an index at or past the array length, or when the
 * soundEffect preference is 0. That preference defaults to 1, so sound is on unless it has been
 * turned off.
 */
using UnityEngine;

public class SoundsScript : MonoBehaviour {

	private Transform cameraTransform;
	public AudioClip[] hitSound;
	public AudioSource[] longSound;

    static SoundsScript instance;
	// Use this for initialization
	void Start () {
		cameraTransform = Camera.main.transform;
	}
	
	public void PlaySound(int pos,float volume)
    {
		if (pos >= hitSound.Length) {
			return;
		}
		if (PlayerPrefs.GetInt ("soundEffect", 1) == 0) {
			return;
		}
        AudioSource.PlayClipAtPoint(hitSound[pos], cameraTransform.position,volume);
    }

    public void PLayButton(int pos)
    {
		if (pos >= hitSound.Length) {
			return;
		}
		if (PlayerPrefs.GetInt ("soundEffect", 1) == 0) {
			return;
		}
        AudioSource.PlayClipAtPoint(hitSound[pos], cameraTransform.position,1);
    }

	public void PlayLong(int pos)
    {
		if (pos >= longSound.Length) {
			return;
		}
		if (PlayerPrefs.GetInt ("soundEffect", 1) == 0) {
			return;
		}
		// Checking isPlaying stops repeated calls from restarting a loop that is already running.
		if (!longSound [pos].isPlaying) {
			longSound [pos].Play ();
		}
    }

	public void StopLong(int pos)
    {
		if (pos >= longSound.Length) {
			return;
		}
		longSound [pos].Stop ();
    }

	public void StopAllLong()
	{
		foreach (AudioSource source in longSound) {
			source.Stop ();
		}
	}

    public static SoundsScript GetInstance() {
        if (instance == null) {
            instance = GameObject.Find("SoundsManager").GetComponent<SoundsScript>();
        }

        return instance;
    }
}
