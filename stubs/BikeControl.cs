// Stand-in for the motorbike package's bike controller: it holds what the game sets.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public ControlMode controlMode = ControlMode.simple;
    public bool activeControl;
}
