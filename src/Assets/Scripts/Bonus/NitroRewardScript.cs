/*
 * Shows each object in allNitroGold in turn, one every framerate seconds, each time this component
 * is enabled. A coroutine turns on one object and then starts itself again until the list is
 * exhausted. Awake caches a child Animator for each object. Update plays the pulse animation on
 * all of them and later deactivates this object once the real-time deadline passes.
 */
using UnityEngine;
using System.Collections;

public class NitroRewardScript : MonoBehaviour {
    public GameObject[] allNitroGold;
    public Animator[] animNitro;

    public float framerate = 0.05f;
    public int timeToGetAll = 5;
    private float endTime;
    private int pos;
    private bool pulse;

    private void Awake()
    {
        animNitro = new Animator[allNitroGold.Length];
        for (int i = 0; i < allNitroGold.Length; i++)
        {
            animNitro[i] = allNitroGold[i].GetComponentInChildren<Animator>();
        }
    }

    private void OnEnable()
    {
        pos = 0;
        pulse = false;
        StartCoroutine("DelayNitro");
        endTime = Time.realtimeSinceStartup + timeToGetAll;
    }

    IEnumerator DelayNitro()
    {
        allNitroGold[pos++].SetActive(true);
        yield return new WaitForSeconds(framerate);
        if (pos < allNitroGold.Length)
        {
            StartCoroutine("DelayNitro");
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    private void Update()
    {
        // The pulse starts two seconds before the deadline, so with timeToGetAll at 5 it begins 3
        // seconds after enabling; pulse stops it from replaying each frame.
        if (!pulse && endTime - 2.0f < Time.realtimeSinceStartup)
        {
            pulse = true;
            for (int i = 0; i < animNitro.Length; i++)
                animNitro[i].Play("NitroGoldPulse");
        }
        if (endTime < Time.realtimeSinceStartup)
        {
            gameObject.SetActive(false);
        }
    }
}
