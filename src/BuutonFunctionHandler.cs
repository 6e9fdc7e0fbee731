/*
 * Keeps control and car-button state in static fields that other scripts read. Awake copies the
 * inspector's carobj into the static carButton, which trigger scripts then show or hide. The two
 * public button handlers set their control flag and then rebuild the car control GUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuutonFunctionHandler : MonoBehaviour
{

    public GameObject player;
    public GameObject carobj;
    public static GameObject CarObject;
    public static GameObject carButton;

   public GameObject accelometerButton;
   public GameObject steeringButton;
  
 
    public static bool accelometer;
    public static bool steering;
    public static bool playerLeaveCar = true;

    public GameObject  scriptReferenceVariable;
    public GameObject car;

    GameObject Robot;

    public RCCCarChange rccCarChange;
    public RCCCarControllerV2 rccCarControllerV2;

    void Awake()
    {
        // This must run before any trigger script touches carButton, because those scripts use
        // this static reference.
        carButton = carobj;

    }

    void Start()
    {
 
    }

    public void CarSelectButton()
    {
    }

    public void PlayerSelect()
    {
    }

    public void UseAccelometer()
    {
        // Setting this flag leaves steering as it was, so both flags can be true together.
        accelometer = true;
        rccCarControllerV2.CarControlGui();
    }
      public void UseSteering()
    {
        steering = true;
        rccCarControllerV2.CarControlGui();
    }



}
