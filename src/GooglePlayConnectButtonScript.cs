/*
 * Hides every object in allGO once Google Play sign-in succeeds. This happens at Start if the user
 * is already authenticated, whenever GooglePlayGamesScript raises OnValueChange, and after a
 * successful Connect. Connect activates the Play Games platform before asking Social.localUser to
 * authenticate.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlayConnectButtonScript : MonoBehaviour {
    public GameObject[] allGO;
    // Use this for initialization
    void Start () {
        if (Social.localUser.authenticated)
        {
            Hide();
        }
	}

    void OnEnable()
    {
        GooglePlayGamesScript.OnValueChange += Hide;
    }

    void OnDisable()
    {
        GooglePlayGamesScript.OnValueChange -= Hide;
    }
	
    public void TMP()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    void Hide()
    {
        for (int i=0;i<allGO.Length;i++)
        {
            allGO[i].SetActive(false);
        }
    }

    public void Connect()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
           
            print("yatta");
            if (success)
            {
                print("yatta good");
                // On success, the CancelGooglePlay preference is set to 0 before the buttons are
                // hidden.
                PlayerPrefs.SetInt("CancelGooglePlay",0);
                Hide();
            }
            else
            {
                print("yatta fail");
            }
        });
    }
}
