// Stand-in for the vehicle physics package's car camera: it sits beside a Camera and follows playerCar.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6, height = 2;

    void LateUpdate()
    {
        if (playerCar == null)
            return;
        transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(playerCar);
    }
}
