/*
 * Initializes the Facebook SDK if needed, logs an app activation, and pauses game time while the
 * SDK hides the game.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookScript : MonoBehaviour {

    void Awake()
    {
        if (!FB.IsInitialized)
        {
        FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");    
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A timeScale of 0 freezes time-scaled updates and physics until the game is shown
            // again.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
