/*
 * Finds every object with an RCCCarControllerV2 and switches off its control and engine, while
 * keeping the object active. It also caches the camera that holds RCCCarCamera and the object
 * tagged MainCamera. Start looks up the selected vehicle in the GamPlayController on this same
 * object, using MainMenuController.Vehicle_Index, and shows the car, bike or heliControls set to
 * match. Update then keeps the last car control hidden unless GlobalGameHandler.isTruck is set.
 */
using UnityEngine;

public class RCCCarChange : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake with one entry for each RCCCarControllerV2 found.
    /// </summary>
    GameObject[] objects;                         // All RCC Cars
    GameObject activeObject;            // Active Car

    int activeObjectIdx;                // Active Car Index

    Camera mainCamera;      // Main Camera
    GameObject bikeCam;

    public GameObject[] carControls;
    public GameObject[] bikeContorl;
    public GameObject[] heliControls;
    public Vector3 cameraOffset = new Vector3(10, -70, 0);        // Camera Ofset For Car Selection Screen.
    private RCCCarCamera rccCarCamera;
    void Awake()
    {
        // FindObjectsOfType returns only active objects, so inactive cars are not collected or
        // switched off.
        RCCCarControllerV2[] foo = FindObjectsOfType<RCCCarControllerV2>();
        objects = new GameObject[foo.Length];
        for (int i = 0; i < foo.Length; i++)
        {
            objects[i] = foo[i].gameObject;
        }

        foreach (GameObject car in objects)
        {
            car.GetComponent<RCCCarControllerV2>().canControl = false;
            car.GetComponent<RCCCarControllerV2>().runEngineAtAwake = false;
            car.GetComponent<RCCCarControllerV2>().engineRunning = false;          // Turn Off All Cars (Lights, Engine..etc). But Keeping Gameobjects Active..
        }

        // Needs an RCCCarCamera in the scene, or this line throws.
        mainCamera = Object.FindObjectOfType<RCCCarCamera>().GetComponent<Camera>();           // Find Main Camera.

        // FindGameObjectWithTag finds only active objects, so the tagged camera must be active at
        // Awake, before Start may hide it.
        bikeCam =GameObject.FindGameObjectWithTag("MainCamera");
    }

    void Start()
    {
        // A vehicle tagged neither Car nor Bike skips both branches and keeps the scene's control
        // state, apart from the layer check below.
        if (GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index].gameObject.tag == "Car")
        {
            foreach (GameObject item in carControls)
            {
                item.SetActive(true);
            }
            foreach (GameObject item in bikeContorl)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in heliControls)
            {
                item.SetActive(false);
            }
            bikeCam.SetActive(false);
        }
        else if (GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index].CompareTag("Bike"))
        {
            foreach (GameObject item in carControls)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in heliControls)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in bikeContorl)
            {
                item.SetActive(true);
            }
          bikeCam.GetComponent<BikeCamera>().target= GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index].transform;
            // BikerMan is reached through a fixed path (child 0, then child 3, then child 0
            // twice), so the bike must have that hierarchy or GetChild throws.
            bikeCam.GetComponent<BikeCamera>().BikerMan = GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index].transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0);
            bikeCam.SetActive(true);
        }

        // Runs after the tag branches, so a vehicle on layer 15 shows heliControls whatever its
        // tag, while bikeCam keeps whatever state the tag branch gave it.
        if(GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index].layer==15)
        {
           
            foreach (GameObject item in carControls)
            {
                item.SetActive(false);
            }

            foreach (GameObject item in heliControls)
            {
                item.SetActive(true);
            }
            foreach (GameObject item in bikeContorl)
            {
                item.SetActive(false);
            }
        }
    }

    public void CarSelect_Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("reset"+ carControls[carControls.Length-1]);
        // The last carControls entry acts as the truck control; hiding it every frame undoes any
        // enabling done elsewhere while isTruck is false.
        if (!GlobalGameHandler.isTruck)
        {
            carControls[carControls.Length - 1].SetActive(false);
        }
    }

    public void ChangeControls()
    {
    }

    /// <summary>
    /// Hides all three control sets but leaves bikeCam as it is.
    /// </summary>
    public void DisableAllControls()
    {
        foreach (GameObject item in carControls)
        {
            item.SetActive(false);
        }
        foreach (GameObject item in bikeContorl)
        {
            item.SetActive(false);
        }
        foreach (GameObject item in heliControls)
        {
            item.SetActive(false);
        }
    }

    public void CarContorlEnabled()
    {
    }
}
