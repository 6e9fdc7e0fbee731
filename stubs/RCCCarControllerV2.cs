// Stand-in for the vehicle physics package's car controller: the engine and the steering mode the game switches.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool runEngineAtAwake = true;
    public bool engineRunning;
    public bool tiltSteering;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    // Takes the steering the player last chose on the handler's buttons.
    public void CarControlGui()
    {
        if (BuutonFunctionHandler.accelometer)
            tiltSteering = true;
        if (BuutonFunctionHandler.steering)
            tiltSteering = false;
        BuutonFunctionHandler.accelometer = BuutonFunctionHandler.steering = false;
    }
}
