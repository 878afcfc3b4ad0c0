/*
 * Runs a timed nitro budget for the object this sits on. GetNitro refills the budget to the
 * duration from bonusSettings and shows the slider and the redPiment emissions. UseNitro and
 * StopUsingNitro open and close spending intervals, and FixedUpdate drains the slider while an
 * interval is open. When the budget runs out, RemoveNitro calls levelData and playerController and
 * hides the effects. All timing uses Time.realtimeSinceStartup, so timeScale does not slow the
 * drain.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroScript : MonoBehaviour
{
    public GameObject nitroGO;
    public Slider nitroSlider;
    public GameObject canvasSlider;

    // Level nitro !
    public ParticleSystem redPiment;
    private ParticleSystem.EmissionModule redEmit;
    public ParticleSystem redPimentsmall;
    private ParticleSystem.EmissionModule redEmitsmall;

    // Data
    private LevelDataScript levelData;
    private PlayerController playerController;
    private bool useNitro = false;

    private float startTime;
    private float currTimeNitro = 0;
    private float maxTimeNitro = 1.3f;

    // Script
    private ActivateBonusScript activateBonusScript;

    #region RectList
    // rt
    private RectTransform canvasTransform;
    #endregion
    #region Bonus duration
    private BonusSettingsScript bonusSettings;
    #endregion
    #region Speed modifier
    private float speed;
    #endregion

    private void Awake()
    {
        if (GameObject.Find("LevelData"))
            levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();

        playerController = gameObject.GetComponent<PlayerController>();

        canvasTransform = canvasSlider.GetComponent<RectTransform>();

        bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();
        if (GameObject.Find("BonusNitro"))
            activateBonusScript = GameObject.Find("BonusNitro").GetComponentInChildren<ActivateBonusScript>();

        // EmissionModule is a handle to the particle system, so toggling enabled on these stored
        // copies still changes the live systems.
        redEmit = redPiment.emission;
        redEmitsmall = redPimentsmall.emission;

        maxTimeNitro = bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.nitro);

        speed = 25;
    }

    public void GetNitro()
    {
        currTimeNitro = maxTimeNitro;
        startTime = Time.realtimeSinceStartup;

        nitroSlider.maxValue = 1;
        nitroSlider.value = 1;

        redEmit.enabled = true;
        redEmitsmall.enabled = true;

        canvasTransform.localPosition = new Vector3(0, -0.89f, 0);
        canvasSlider.SetActive(true);
    }

    public void Reset()
    {
        if (activateBonusScript)
            activateBonusScript.Reset();
        nitroSlider.value = nitroSlider.maxValue;
    }

    public void UseNitro()
    {
        // Only the first call of an interval records its start, so repeated calls while boosting
        // do not restart the clock.
        if (!useNitro)
        {
            startTime = Time.realtimeSinceStartup;
        }
        useNitro = true;
    }

    public void StopUsingNitro()
    {
        if (useNitro)
        {
            // Spends the interval just closed: with 1.3 s left and 0.5 s used, 0.8 s remain for
            // the next interval.
            currTimeNitro -= Time.realtimeSinceStartup - startTime;
            useNitro = false;
        }
    }

    #region Nitro
    public void RemoveNitro()
    {
        levelData.RemoveNitro();
        playerController.StopUsingNitro();

        redEmit.enabled = false;
        redEmitsmall.enabled = false;

        canvasSlider.SetActive(false);
    }
    #endregion

    public float GetSpeed()
    {
        // speed is set to 25 in Awake, so this returns 2.5.
        return speed / 10;
    }

    private void FixedUpdate()
    {
        if (useNitro)
        {
            float diff = Time.realtimeSinceStartup - startTime;
            // The slider shows the remaining fraction of the full duration; for example, with
            // maxTimeNitro and currTimeNitro both 1.3 and diff 0.65, the value is 0.5.
            if (diff < currTimeNitro)
                nitroSlider.value = (currTimeNitro / maxTimeNitro) - (diff / maxTimeNitro);
            else
            {
                RemoveNitro();
                canvasSlider.SetActive(false);
            }
        }
    }
}
