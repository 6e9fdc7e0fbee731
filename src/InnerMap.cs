using UnityEngine;
using UnityEngine.UI;

// A container that holds all map markers
[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    // uGUI RectTransform of this game object
    private RectTransform _innerMapRect;
    public RectTransform InnerMapRect {
        get {
            // Unity's null check also treats a destroyed component as missing, so it is fetched
            // again.
            if (!_innerMapRect)
                _innerMapRect = GetComponent<RectTransform>();
            return _innerMapRect;
        }
    }

    // Returns the map radius from its RectTransform
    public float getMapRadius()
    {

        // Get map radius from the map RectTransform
        Vector3[] v = new Vector3[4];
        InnerMapRect.GetLocalCorners(v);

        float mapRadius;
        // Takes the shorter half-extent so markers fit on a non-square map. With a centered pivot,
        // a corner at (-100, -80) gives 80.
        if (Mathf.Abs(v[0].x) < Mathf.Abs(v[0].y))
        {
            mapRadius = Mathf.Abs(v[0].x);
        }
        else
        {
            mapRadius = Mathf.Abs(v[0].y);
        }

        return mapRadius;
    }
}
