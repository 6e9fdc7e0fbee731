/*
 * Turns this object every frame to face the transform of GamPlayController.ArrowTarget.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{

    private Transform hitPointCar;
    private GameObject playerSelected;
    private string carName;

    void Update()
    {
        transform.LookAt(GamPlayController.ArrowTarget.transform);
    }
}
