/*
 * Exposes element and prefab GameObject arrays and a disable flag as Inspector fields.
 */
using UnityEngine;

public class EnableSceneScript : MonoBehaviour
{

    public GameObject[] element;
    public GameObject[] prefab;
    public bool disable;
    void Awake() {
    }

    public void EnableObject() {
    }

    public void DisableObject() {
    }

    public void Start () {
    }
}
