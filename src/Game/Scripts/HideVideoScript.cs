using UnityEngine; using System.Collections; using UnityEngine.SceneManagement;
public class HideVideoScript : MonoBehaviour {
void Awake()
	{
		if (PlayerPrefs.GetInt("unlock_level_3",0) == 1)
		{
			this.gameObject.SetActive(false);	
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
