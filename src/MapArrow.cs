using UnityEngine;

// The main player's on-screen marker. It rotates with the player's Transform
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    // uGUI RectTranform
    private RectTransform _arrowRect;
    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                // Logs the error but still returns null, so rotate would then throw.
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }
    }

    // Rotates to on-screen arrow
    public void rotate(Quaternion quat)
    {
        // Sets world rotation, so any rotation of parent objects does not add to it.
        ArrowRect.transform.rotation = quat;
    }
}
