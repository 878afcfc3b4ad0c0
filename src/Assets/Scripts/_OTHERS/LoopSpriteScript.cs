/*
 * Cycles an Image through allSprite in order, swapping to the next sprite every delai seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoopSpriteScript : MonoBehaviour {
    public Sprite[] allSprite;
    public Image reference;
    public float delai = 0.3f;
    private int p;

	// Use this for initialization
	void Start () {
        StartCoroutine(ChangeImage());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator ChangeImage()
    {
        reference.sprite = allSprite[p];

        p++;
        if (p >= allSprite.Length)
            p = 0;

        yield return new WaitForSeconds(delai);
        // After each wait a fresh coroutine is started, so the loop continues until the GameObject
        // is deactivated or destroyed. p wraps to 0 after the last sprite.
        StartCoroutine(ChangeImage());
    }
}
