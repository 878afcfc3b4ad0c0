/*
 * Manages a time-limited gliding bonus. Awake takes the duration and speed from
 * BonusSettingsScript. GetGlider refills the time budget and shows a slider. UseGlider and
 * StopUsingGlider bracket each glide and deduct the real time spent. FixedUpdate drains the slider
 * during a glide. When the budget runs out, it disables gliding, notifies LevelDataScript and
 * PlayerController, and plays a removal particle effect. Timing uses realtimeSinceStartup, so
 * Time.timeScale does not affect it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GliderScript : MonoBehaviour
{
    public ParticleSystem removeGlider;
    bool canFly = true;
    float currTimeGlider;
    float maxTimeGlider;
    public Slider sliderGlider;
    public GameObject canvasSlider;
    public AudioSource soundLoop,seagullSound;
    LevelDataScript levelData;
    bool useGlider;
    float startTime;
    
    PlayerController playerController;
    float speed = 2.8f;
    ActivateBonusScript activateBonusScript;
    RectTransform canvasTransform;
    Transform myTransform;
    BonusSettingsScript bonusSettings;

    // Use this for initialization
    void Awake()
    {
        // These starting values are replaced at the end of Awake by the values from
        // BonusSettingsScript.
        maxTimeGlider = 3;
        speed = 2;
        currTimeGlider = maxTimeGlider;
        myTransform = transform;
        if (GameObject.Find("LevelData")){
            levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        }
        playerController = gameObject.GetComponent<PlayerController>();
        canvasTransform = canvasSlider.GetComponent<RectTransform>();
        // An object named "BonusSettings" must exist in the scene.
        bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();
        if (GameObject.Find("BonusPlaneur"))
        {
            activateBonusScript = GameObject.Find("BonusPlaneur").GetComponentInChildren<ActivateBonusScript>();
        }
        maxTimeGlider = bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.fly);
        // The bonus speed is divided by 10, so a setting of 28 gives 2.8.
        speed = SpeedConvertor(bonusSettings.GetCurrSpeed(BonusSettingsScript.bonus.fly));
    }

    float SpeedConvertor(float valueBonus)
    {
        return (valueBonus / 10);
    }

    public void GetGlider()
    {
        currTimeGlider = maxTimeGlider;
        canFly = true;
        sliderGlider.maxValue = 1;
        sliderGlider.value = 1;
        playerController.SeagullOn();
        canvasTransform.localPosition = new Vector3(0, 1.89f, 0);
        canvasSlider.SetActive(true);
        seagullSound.Play();
    }

    public void Reset()
    {
        if (activateBonusScript)
        {
            activateBonusScript.Reset();
        }
        // This uses a fixed 5 seconds rather than maxTimeGlider. GetGlider later restores the full
        // duration.
        currTimeGlider = 5;
        sliderGlider.value = sliderGlider.maxValue;
        canvasSlider.SetActive(false);
    }

    public void UseGlider()
    {
        // Repeated calls during one glide keep the first start time, so elapsed time is not reset.
        if (!useGlider)
        {
            startTime = Time.realtimeSinceStartup;
            soundLoop.Play();
        }
        useGlider = true;
    }

    public void StopUsingGlider()
    {
        if (useGlider)
        {
            soundLoop.Stop();
            // Example: a 3 s budget glided for 1.2 s leaves 1.8 s for the next glide.
            currTimeGlider -= Time.realtimeSinceStartup - startTime;
            useGlider = false;
        }
    }

    public bool CanUseGlider()
    {
        return canFly;
    }


    void FixedUpdate()
    {
        if (!canFly)
        {
            return;
        }
        if (useGlider)
        {
            float currTime = Time.realtimeSinceStartup - startTime;
            if (currTime < currTimeGlider)
            {
                // The slider shows remaining time as a fraction of the full duration. With max 3,
                // remaining 1.8 and 0.6 s elapsed, it shows 0.4.
                sliderGlider.value = (currTimeGlider / maxTimeGlider) - (currTime / maxTimeGlider);

            }
            else
            {
                levelData.RemovePlaneur();
                canFly = false;
                playerController.StopUsingGlider();
                ParticleSystem.MainModule settings = removeGlider.main;
                // The particle's Y rotation follows the player's yaw, converted from degrees to
                // radians.
                settings.startRotationY = myTransform.eulerAngles.y * Mathf.Deg2Rad;
                removeGlider.Play();
                canvasSlider.SetActive(false);
            }
        }
    }

    public float GetSpeed()
    {
        return speed;
    }

  
}
