// Stand-in for the shooter kit's touch area: reports how far the pointer was dragged since the last call.
using UnityEngine;

[System.Serializable]
public class TouchScreenVal
{
    Vector2 last;
    bool touching;

    public Vector2 OnDragDirection(bool track)
    {
        if (!track || !Input.GetMouseButton(0))
        {
            touching = false;
            return Vector2.zero;
        }
        Vector2 now = Input.mousePosition;
        Vector2 drag = touching ? now - last : Vector2.zero;
        last = now;
        touching = true;
        return drag;
    }

    // A renderer stand-in: the touch area is not drawn.
    public void Draw() { }
}
