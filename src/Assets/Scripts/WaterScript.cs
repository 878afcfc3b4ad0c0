/*
 * Scrolls the water texture sideways by setting its offset to Time.time times speed_water on each
 * physics step; for example, at 10 seconds with 0.3 the offset is 3.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    private Material materialWater;
    public float speed_water = 0.3f;
    public float speed_wave = 1f;
    public float scale_wave = 0.1f;
    private Vector3[] baseHeight;
    // Use this for initialization
    void Start()
    {
        materialWater = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        materialWater.SetTextureOffset("_MainTex", new Vector2(Time.time * speed_water, 0));
    }
}
