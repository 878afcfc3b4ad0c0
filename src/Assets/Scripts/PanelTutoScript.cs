/*
 * Runs the first-play tutorial as a step sequence: welcome, joystick, jump, well, done. NextStep
 * waits 3 seconds, then Late advances one step, swapping the prompt text, highlight objects and
 * input listeners. Each input step accepts only its first trigger, guarded by joystickStep and
 * jumpStep. The well step advances on a timer. When tutoFinish is 1, the object disables itself in
 * Awake instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class PanelTutoScript : MonoBehaviour
{
    public GameObject mainGO;
    public ETCJoystick joystick;
    public ETCTouchPad jump;
    public Text valueText;
    public GameObject[] value;
    public GameObject BD;
    public AudioSource musicGame;
    public GameObject boostButton;
    public GameObject[] bernards;

    private Animator myAnim;

    public enum steps
    {
        welcome,
        joystick,
        jump,
        well,
        done
    };

    private bool joystickStep;
    private bool jumpStep;

    public steps currSteps;

    void Awake()
    {
        // With the tutorial already finished, level 1 also hides its tutorial-only objects. The
        // return skips all tutorial setup.
        if (PlayerPrefs.GetInt("tutoFinish") == 1)
        {
            if(LevelDataScript.idlevel == 1)
            {
                for (int i = 0; i < bernards.Length; i++)
                {
                    bernards[i].SetActive(false);
                }

                GameObject.Find("TutoArea").SetActive(false);
            }
            
            gameObject.SetActive(false);
            return;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        Parameter[] paramsEvent = new Parameter[1] {
            new Parameter("tuto", "start"),
        };

        if (!LanguageScript.chinese)
        {
            FirebaseAnalytics.LogEvent("LaunchTuto", paramsEvent);
        }
        
        boostButton.SetActive(false);
        valueText.text = LanguageScript.get_string(99);
        myAnim = mainGO.GetComponent<Animator>();
        BD.SetActive(true);
        musicGame.Stop();
    }

    public void NextStep()
    {
        // onMove can fire repeatedly while the joystick moves, so the flag lets only the first
        // call schedule Late.
        if (currSteps == steps.joystick && joystickStep)
        {
            return;
        }
        else if (currSteps == steps.joystick && !joystickStep)
        {
            joystickStep = true;
        }

        if (currSteps == steps.jump && jumpStep)
        {
            return;
        }
        else if (currSteps == steps.jump && !jumpStep)
        {
            jumpStep = true;
        }

        // At done, Late has no matching branch, so this scheduled call changes nothing.
        Invoke("Late", 3f);
    }

    public void Late()
    {
        if (currSteps == steps.welcome)
        {
            valueText.text = LanguageScript.get_string(100);
            // This listener keeps firing NextStep during movement until it is removed when the
            // joystick step ends.
            joystick.onMove.AddListener(delegate { NextStep(); });
            currSteps = steps.joystick;
            myAnim.Play("popUpPanelUpgrade", 0, 0);
            value[0].SetActive(true);
        }
        else if (currSteps == steps.joystick)
        {
            joystick.onMove.RemoveAllListeners();
            jump.onTouchStart.AddListener(delegate { NextStep(); });
            valueText.text = LanguageScript.get_string(101);
            currSteps = steps.jump;
            myAnim.Play("popUpPanelUpgrade", 0, 0);
            value[0].SetActive(false);
            value[1].SetActive(true);
        }
        else if (currSteps == steps.jump)
        {
            jump.onTouchStart.RemoveAllListeners();
            valueText.text = LanguageScript.get_string(107);
            currSteps = steps.well;
            myAnim.Play("popUpPanelUpgrade", 0, 0);
            // Well advances without input: NextStep runs after 3.2 s and Late after 3 s more,
            // about 6.2 s in total.
            Invoke("NextStep", 3.2f);
            value[1].SetActive(false);
        }
        else if (currSteps == steps.well)
        {
            currSteps = steps.done;
            myAnim.Play("moveTop", 0, 0);
        }
    }
}
