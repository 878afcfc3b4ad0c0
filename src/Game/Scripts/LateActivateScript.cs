using UnityEngine;

public class LateActivateScript : MonoBehaviour {
public GameObject go;
public float time;
	// Use this for initialization
	void Start () {
		Invoke("LateActivateItem",time);
	}
	void LateActivateItem()
	{
		go.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
