using UnityEngine;

/// <summary>
/// Sits on the camera tagged MainCamera; the ChangeTarget messages from PlayeManager pick which of
/// the three targets it follows.
/// </summary>
public class CameraTargets : MonoBehaviour
{
    public Transform[] targets;
    Transform target;

    void Start()
    {
        ChangeTarget0();
    }

    void ChangeTarget0()
    {
        target = targets[0];
    }

    void ChangeTarget1()
    {
        target = targets[1];
    }

    void ChangeTarget2()
    {
        target = targets[2];
    }

    void LateUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
