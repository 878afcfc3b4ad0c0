using UnityEngine;

public class ExtractMeshScript : MonoBehaviour {

    public GameObject target;

    public MeshRenderer[] allItem;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void ExtractMesh()
    {
        allItem = transform.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < allItem.Length; i++)
        {
            allItem[i].transform.parent = target.transform;
        }
    }
}
