using UnityEngine;

/// <summary>
/// Touch joystick: a finger that lands in zone (screen pixels) holds it, and position is the
/// finger's offset from where it landed over radius, each axis clamped to -1..1; back to zero when
/// the finger lifts.
/// </summary>
public class MPJoystick : MonoBehaviour
{
    public Vector2 position;
    public Rect zone = new Rect(0, 0, 400, 480);
    public float radius = 80;
    private int fingerId = -1;
    private Vector2 origin;

    void Update()
    {
        bool held = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (fingerId == -1 && touch.phase == TouchPhase.Began && zone.Contains(touch.position))
            {
                fingerId = touch.fingerId;
                origin = touch.position;
            }
            if (touch.fingerId == fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                held = true;
                position.x = Mathf.Clamp((touch.position.x - origin.x) / radius, -1, 1);
                position.y = Mathf.Clamp((touch.position.y - origin.y) / radius, -1, 1);
            }
        }
        if (!held)
        {
            fingerId = -1;
            position = Vector2.zero;
        }
    }
}
