/*
 * Writes a debug log line each time a collision with this object begins.
 */
using UnityEngine;

public class CollisionDetectionToPolice : MonoBehaviour
{

    void OnCollisionEnter()
    {
        Debug.Log("Yup i m in now");
    }
}
