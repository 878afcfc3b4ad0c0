using UnityEngine;

public class OnTriggerChildScript : MonoBehaviour {

    public GameObject parentGo;
    public string nameFonction;
    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Start
    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            parentGo.SendMessage(nameFonction + string.Empty, 1);
    }
}
