// Stand-in for the UI package's spring panel: slides localPosition to target in real time, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target,
            Mathf.Abs(strength) * Time.unscaledDeltaTime * Vector3.Distance(transform.localPosition, target) + 1);
        if (transform.localPosition == target)
            enabled = false;
    }
}
