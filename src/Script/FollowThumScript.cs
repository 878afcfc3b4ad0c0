/*
 * Moves a virtual joystick's background toward the thumb once the thumb is far from it, and eases
 * a separate decorative joystick back to where it started. NewPos drags the background,
 * ComeBackSmooth snaps the fake joystick onto the background, and Update lerps it home.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowThumScript : MonoBehaviour {

    public RectTransform rectThumb;
    public RectTransform rectBack;
    public RectTransform fakeJoystick;

    private Vector3 savThumb;

    private float maxValue;

    private bool smoothFake = false;
    private float animationTime = 0.0f;

    private Vector3 savPosFake;

	void Awake () {
        // The reach scales with the screen: at 1080 pixels wide it is about 236.3, so NewPos
        // starts dragging at 0.6 × 236.3 ≈ 141.8 pixels.
        maxValue = Screen.width / 4.57f;
    }
	
    void Start()
    {
        savPosFake = fakeJoystick.position;
    }

	// Update is called once per frame
	void Update () {
        if (smoothFake)
        {
            animationTime += Time.deltaTime * 1.0f;
            // The lerp factor grows every frame, so the fake joystick closes in faster until it is
            // within 0.1 units.
            fakeJoystick.position = Vector3.Lerp(fakeJoystick.position, savPosFake, animationTime);
            if ((fakeJoystick.position - savPosFake).magnitude < 0.1f)
            {
                smoothFake = false;
            }
        }
	}

    public void NewPos(Vector2 posThum) {
        float distance = (rectThumb.position - rectBack.position).magnitude;
        smoothFake = false;
        if (normalizedMe(distance) >= 0.6f) {
            // The thumb's position is saved and restored so that moving the background leaves the
            // thumb where it was.
            savThumb = rectThumb.position;
            rectBack.position = Vector3.Lerp(rectBack.position, rectThumb.position, Time.deltaTime * 1.6f);
            rectThumb.position = savThumb;
        }

    }

    public void ComeBackSmooth()
    {
        smoothFake = true;
        animationTime = 0.0f;
        fakeJoystick.position = rectBack.position;
    }

    float normalizedMe(float distance) {
        return (distance / maxValue);
    }

}
