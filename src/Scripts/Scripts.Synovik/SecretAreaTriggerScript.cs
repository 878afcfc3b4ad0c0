/*
 * Counts a level's secret areas when the object named Voulpy enters this trigger, showing the
 * total out of 2 for three seconds. The count is a static field reloaded from PlayerPrefs in
 * Awake, and each area's value key marks it as found.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretAreaTriggerScript : MonoBehaviour {

	public GameObject 	secretGO;
	public int 			value;

	private bool 				once;
	private LevelDataScript 	levelData;
	private Text 				SecretUI;
	private static int 			nbrSecretDiscover = 0;

	// Use this for initialization
	void Awake () 
	{
		levelData = GameObject.Find ("LevelData").GetComponent<LevelDataScript>();
		SecretUI = secretGO.GetComponent<Text> ();
		nbrSecretDiscover = PlayerPrefs.GetInt ("SecretLevel" + levelData.level, 0);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		// Prends en compte si c'est bien le joueur
		if (other.tag == "Player" && other.name == "Voulpy" && !once) 
		{
			once = true;

			// The count stops at 2 and an area already marked is not recounted, but the message
			// and FindSecretArea still run.
			if (nbrSecretDiscover != 2 && PlayerPrefs.GetInt ("SecretLevel" + levelData.level + "" + value, 0) == 0) 
			{
				nbrSecretDiscover++;
				PlayerPrefs.SetInt ("SecretLevel" + levelData.level + "" + value, 1);
			}

			SecretUI.text = (LanguageScript.get_string (29) + " " + nbrSecretDiscover + "/2").ToUpper ();
			levelData.FindSecretArea ();

			if (nbrSecretDiscover == 2)
			{
				levelData.FindSecretArea ();
			}
			secretGO.SetActive (true);
			Invoke ("HideSecretGO", 3);

			PlayerPrefs.SetInt ("SecretLevel" + levelData.level, nbrSecretDiscover);
		}
	}

	void HideSecretGO()
	{
		secretGO.SetActive (false);
	}
}
