/*
 * Starts loading a scene asynchronously and mirrors its progress on a slider and a percent label
 * every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenScript : MonoBehaviour {

    private AsyncOperation async;
    public Slider loading;
    public string name_scene;
    public Text valuePercent;

    private string percent = "%";
    private float new_value;
    private float value;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {

        value = async.progress;

        // Update reads async, which Start assigns. Rounding to two decimals turns 0.456 into 0.46
        // before it is scaled to a percentage.
        value = Mathf.Round(value * 100.0f) / 100.0f;

        loading.value = value;

        valuePercent.text = value * 100f+percent;

    }


    IEnumerator Start()
    {
        // Players whose tutoFinish value is not 1 are sent to "level_1" instead of name_scene.
        if (PlayerPrefs.GetInt("tutoFinish", 0) == 1)
        {
            async = SceneManager.LoadSceneAsync(name_scene);
        }
        else
        {
            async = SceneManager.LoadSceneAsync("level_1");
        }
      
        yield return async;

    }


}
