// Stand-in for EasyTouch Controls (ETCJoystick, ETCTouchPad): the host moves the stick and presses the pad
// in place of the player's thumbs. The stick's thumb follows the axis; onMove fires each frame it is held,
// onTouchStart when it leaves the centre and onTouchUp when it is let go.
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    public UnityEvent<Vector2> onMove = new UnityEvent<Vector2>();
    public UnityEvent onTouchStart = new UnityEvent();
    public UnityEvent onTouchUp = new UnityEvent();
    public Vector2 axis;
    public RectTransform thumb;
    public float radius = 150;

    public void Move(Vector2 value)
    {
        bool wasHeld = axis != Vector2.zero;
        axis = value;
        if (thumb)
            thumb.localPosition = value * radius;
        if (!wasHeld && value != Vector2.zero)
            onTouchStart.Invoke();
        else if (wasHeld && value == Vector2.zero)
            onTouchUp.Invoke();
    }

    void Update()
    {
        if (axis != Vector2.zero)
            onMove.Invoke(axis);
    }
}

public class ETCTouchPad : MonoBehaviour
{
    public UnityEvent onTouchStart = new UnityEvent();
    public UnityEvent onTouchUp = new UnityEvent();
    public bool isPressed;

    public void Press()
    {
        isPressed = true;
        onTouchStart.Invoke();
    }

    public void Release()
    {
        isPressed = false;
        onTouchUp.Invoke();
    }
}
