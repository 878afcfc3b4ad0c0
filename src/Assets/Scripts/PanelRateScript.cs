/*
 * Rating prompt. Show opens the panel and resets rateLater to 0. Rate opens the store page, Later
 * sets rateLater to 1, and Close dismisses the panel without touching rateLater. Each choice logs
 * a Firebase Analytics event unless LanguageScript.chinese is true, then hides the panel. Later
 * also runs on PanelManagerScript.OnEscape, which is subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PanelRateScript : MonoBehaviour
{
    public GameObject mainGO;
    public Text description;
    private Animator myAnimator;

    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    { 
        description.text = LanguageScript.get_string(126);

        PanelManagerScript.OnEscape += Later;
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling Later on a destroyed object.
        PanelManagerScript.OnEscape -= Later;
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0);
        mainGO.SetActive(true);
        // Resetting here means rateLater reads 1 only after the player picks Later during this
        // showing.
        PlayerPrefs.SetInt("rateLater", 0);
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.zenvatragames.lilkraken");

        Parameter[] paramsEvent = new Parameter[1] {
                new Parameter("rate", "go"),
            };

        if (!LanguageScript.chinese)
        {
            FirebaseAnalytics.LogEvent("Rate_panelRate", paramsEvent);
        }

        mainGO.SetActive(false);
    }

    public void Later()
    {
        PlayerPrefs.SetInt("rateLater", 1);

        Parameter[] paramsEvent = new Parameter[1] {
                new Parameter("rate", "go"),
            };

        if (!LanguageScript.chinese)
        {
            FirebaseAnalytics.LogEvent("Rate_later", paramsEvent);
        }
        
        mainGO.SetActive(false);
    }

    public void Close()
    {
        Parameter[] paramsEvent = new Parameter[1] {
                new Parameter("rate", "go"),
            };

        if (!LanguageScript.chinese)
        {
            FirebaseAnalytics.LogEvent("Rate_never", paramsEvent);
        }

        mainGO.SetActive(false);
        mainGO.SetActive(false);
    }

    public void CloseAppli()
    {
        Application.Quit();
    }
}
