// Stand-in for the touch joystick package: it holds the gravity the game sets.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public float xAxisGravity;
    public float yAxisGravity;
}
