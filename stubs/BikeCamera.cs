// Stand-in for the motorbike package's camera: it follows its target.
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public Transform BikerMan;
    public float distance = 4, height = 1.5f;

    public void Starter(Transform t)
    {
        target = t;
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
