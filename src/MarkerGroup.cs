/*
 * Minimap marker group that fetches and caches its own RectTransform the first time
 * MarkerGroupRect is read.
 */
using UnityEngine;

// Group component for markers.
[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    RectTransform _rectTransform;
    public RectTransform MarkerGroupRect {
        get {
            // Unity's null check also treats a destroyed component as missing, so a fresh one is
            // fetched.
            if (!_rectTransform)
                _rectTransform = GetComponent<RectTransform>();

            return _rectTransform;
        }
    }
}
