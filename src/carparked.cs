/*
 * Parks vehicles that enter a trigger. It turns off their colliders and physics, may reparent
 * them, advances the shared GlobalGameHandler.carNo, flips the truck, car and heli flags at fixed
 * counts, and points the RCC camera at what GamPlayController.OnCarParking returns for the new
 * count. Named triggers also set LevelSuccessFlag for certain levels. Triggers tagged truckpark2
 * or truckpark3 switch every instance into an unload mode through the static unload and
 * triggcount. In that mode only the truck or heli is accepted, once, until Parking8 or Parking81
 * resets it. Update shows the control set that matches the current vehicle's tag.
 */
using UnityEngine;
using BRIDAVEX;

public class carparked : MonoBehaviour {
    /// <summary>
    /// Shared by every instance: while true, triggers react only to objects named animated truck or
    /// heli. The truckpark2 and truckpark3 triggers set it, and Parking8 and Parking81 clear it.
    /// </summary>
    public static bool unload = false;

    public GameObject BikeCamera;
    public GameObject BikeCanvas;
    public GameObject RccCamera;
    public RCCCarChange rccarcahnge;
    public GameObject CarCanvas;

    /// <summary>
    /// Static count that admits one load per unload stage. Only Parking8, Parking81 and a level's start reset it.
    /// </summary>
    public static int triggcount;

	/// <summary>
	/// Used only by a trigger tagged truckpark3, which moves heli onto helipos's position and
	/// rotation on any entry.
	/// </summary>
	public GameObject heli;
	public Transform helipos;

    void Awake()
    {
        // Found by name or tag, overwriting any Inspector value. Start needs RCCMainCamera to
        // exist and carry RCCCarChange, and it runs after every Awake.
        RccCamera = GameObject.Find("RCCMainCamera");
        BikeCamera = GameObject.FindWithTag("MainCamera");
        CarCanvas = GameObject.Find("RCCCanvas");
    }

	// Use this for initialization
	void Start () {
        rccarcahnge = RccCamera.GetComponent<RCCCarChange>();
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log("triggcount " + triggcount);
        Debug.Log("unload " + unload);
        Debug.Log("car loaded " + GlobalGameHandler.carLoaded);
        Debug.Log("car number  " + GlobalGameHandler.carNo);
        Debug.Log("is cars  " + GlobalGameHandler.IScars);
        Debug.Log("is heli " + GlobalGameHandler.IsHeli);
        Debug.Log("success flag " + GlobalGameHandler.LevelSuccessFlag);
        Debug.Log("pause flag +" + GlobalGameHandler.LevelPauseFlag);


        // Players is indexed by the shared carNo, so carNo must stay inside that array. A Car
        // shows only carControls and a Bike only bikeContorl; while paused, or for any other tag,
        // the control sets keep their last state.
        if (RccCamera.GetComponent<GamPlayController>().Players[GlobalGameHandler.carNo].CompareTag("Car") && !GlobalGameHandler.LevelPauseFlag)
        {
            foreach (GameObject g in rccarcahnge.carControls)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in rccarcahnge.bikeContorl)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in rccarcahnge.heliControls)
            {
                g.SetActive(false);
            }

        }

        else if (RccCamera.GetComponent<GamPlayController>().Players[GlobalGameHandler.carNo].CompareTag("Bike") && !GlobalGameHandler.LevelPauseFlag)
        {
            foreach (GameObject g in rccarcahnge.carControls)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in rccarcahnge.bikeContorl)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in rccarcahnge.heliControls)
            {
                g.SetActive(false);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("this is the one colliding " + col.gameObject.name);

		// fix for heli space reposition
		if(this.gameObject.tag == "truckpark3")
		{
			heli.transform.position = helipos.position;
			heli.transform.rotation = helipos.rotation;
			unload = true;
		}
        if(!this.gameObject.activeSelf)
            return;

		Debug.Log("triggering "+this.gameObject.name);
   
		Debug.Log("level no "+ GlobalGameHandler.LevelNo);

        // Any collider entering one of these marks the level won: P51 for levels 2 and 5, Parking5
        // for 1 and 4, and Parking4 for 0 and 3.
        if (this.gameObject.name == "P51")
        {
            if (GlobalGameHandler.LevelNo == 2 || GlobalGameHandler.LevelNo == 5)
            {
			Debug.Log("in success if");
                GlobalGameHandler.LevelSuccessFlag = true ;
                
            }
            
        }

        if (this.gameObject.name == "Parking5")
        {
            if (GlobalGameHandler.LevelNo == 1 || GlobalGameHandler.LevelNo == 4)
            {
			Debug.Log("in success if");
                GlobalGameHandler.LevelSuccessFlag = true;
               
            }
          
        }

        if (this.gameObject.name == "Parking4")
        {
			if (GlobalGameHandler.LevelNo == 0 || GlobalGameHandler.LevelNo == 3)
            {
			Debug.Log("in success if");
				GlobalGameHandler.LevelSuccessFlag = true;
                
            }
           
        }

		
		// Parking81 and Parking8 end an unload stage. They reset triggcount, destroy an object
		// tagged truckpark3 or truckpark2, and clear unload, though the tag checks below can set
		// unload again in the same call.
		if (this.gameObject.name == "Parking81")
        {
            triggcount = 0;
            Destroy(GameObject.FindGameObjectWithTag("truckpark3"));
			unload = false;
        }


        if (this.gameObject.name == "Parking8")
        {
            triggcount = 0;
            Destroy(GameObject.FindGameObjectWithTag("truckpark2"));
			unload = false;
        }

		// bug fix for switching parkings
        if(this.gameObject.tag == "truckpark3")
        {
            unload = true;
        }
        if (this.gameObject.tag == "truckpark2")
        {
            unload = true;
        }

        // Unload path: only the truck or heli gets through, and any other collider falls through
        // to the unload return below.
        if (unload)
        {
            if (col.gameObject.name == "animated truck" || col.gameObject.name == "heli")
            {

                // triggcount admits one entry per stage. The first entry sets it to 1 and every
                // later one returns until Parking8 or Parking81 resets it to 0, so across all
                // instances the vehicle loads once.
                if (triggcount > 0)
                    return;
                triggcount++;

                if (col.gameObject.layer == 15 || col.gameObject.CompareTag("Car") || col.gameObject.gameObject.CompareTag("Bike") || col.gameObject.name == "heli")
                {
                    // carLoaded is a one-shot flag: it is set here, then consumed and cleared by
                    // the camera switch below. If it is already true on entry, loading is skipped
                    // and only the camera retargets.
                    if (!GlobalGameHandler.carLoaded)
                    {
                        Debug.Log("loading car true.....");
                        GlobalGameHandler.carLoaded = true;

                        col.GetComponent<BoxCollider>().enabled = false;

                        if (!GlobalGameHandler.isTruck && !GlobalGameHandler.IsHeli)
                        {
                            // Parenting the vehicle to this trigger's parent makes it move with
                            // that parent. The parent's MeshRenderer and TweenScale and the
                            // vehicle's first child's BoxCollider are switched off. All of this is
                            // skipped in truck and heli modes.
                            col.gameObject.transform.SetParent(transform.parent);
                            col.gameObject.transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = false;
                            col.gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
                            col.gameObject.transform.parent.gameObject.GetComponent<TweenScale>().enabled = false;
                            
                        }

                        if (col.gameObject.layer == 14)
                        {
                            GlobalGameHandler.isTruck = false;
                        }

                        // carNo counts loaded vehicles, and the checks below change mode at fixed
                        // counts: 5 sets isTruck, 6 returns to cars, 10 switches to heli, 11, 21
                        // and 26 go back to cars, and 16 clears all three flags.
                        GlobalGameHandler.carNo++;

                        if (GlobalGameHandler.carNo == 10)
                        {
                            GlobalGameHandler.IScars = false;
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IsHeli = true;
                        }

                        if (GlobalGameHandler.carNo == 5)
                        {
                            GlobalGameHandler.isTruck = true;
                        }


                        if (GlobalGameHandler.carNo == 6)
                        {
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IScars = true;

                        }
                        if (GlobalGameHandler.carNo == 11)
                        {
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IScars = true;
                            GlobalGameHandler.IsHeli = false;

                        }

                        if (GlobalGameHandler.carNo == 16)
                        {
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IScars = false;
                            GlobalGameHandler.IsHeli = false;

                        }
                        if (GlobalGameHandler.carNo == 21)
                        {
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IScars = true;
                            GlobalGameHandler.IsHeli = false;

                        }

                        if (GlobalGameHandler.carNo == 26)
                        {
                            GlobalGameHandler.isTruck = false;
                            GlobalGameHandler.IScars = true;
                            GlobalGameHandler.IsHeli = false;

                        }

                        // Once kinematic and without gravity, the vehicle is no longer moved by
                        // physics and stays where it was parked.
                        col.GetComponent<Rigidbody>().isKinematic = true;
                        col.GetComponent<Rigidbody>().useGravity = false;
                    }
                }

                if (GlobalGameHandler.carLoaded)
                {

                    // Points VehicleCameraController and RCCCarCamera at what
                    // GamPlayController.OnCarParking returns for the new carNo; OnCarParking is
                    // called once per field.
                    RccCamera.GetComponent<VehicleCameraController>().target = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo).transform;
                    RccCamera.GetComponent<VehicleCameraController>().targetFixedPosition = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo).transform;
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo);

                    GlobalGameHandler.carLoaded = false;

                }

                // Returns so that a truck or heli entry never reaches the normal loading path
                // below.
                return;
            } 
        }

        

        // In unload mode, every collider other than the truck or heli is ignored.
        if (unload)
        {
            return;
        }

        // Normal path for a car, bike or layer-15 object. Unlike the unload path, it checks only
        // isTruck, also disables this trigger's own BoxCollider so the spot takes one vehicle, and
        // has no steps at 21 or 26.
        if (col.gameObject.layer == 15 || col.gameObject.CompareTag( "Car" ) || col.gameObject.gameObject.CompareTag( "Bike" ))
        {
            if (!GlobalGameHandler.carLoaded )
            {
                if (unload)
                {
                    return;
                }

                Debug.Log("loading car true.....");
                GlobalGameHandler.carLoaded = true;     

                col.GetComponent<BoxCollider>().enabled = false;

                // isTruck is read before carNo is incremented. The load that makes carNo 5 is
                // still reparented, but the next one (5 to 6) is not, and then isTruck is cleared.
                if (!GlobalGameHandler.isTruck)
                {
                    col.gameObject.transform.SetParent(transform.parent);
                    col.gameObject.transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = false;
                    col.gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
                    col.gameObject.transform.parent.gameObject.GetComponent<TweenScale>().enabled = false;
                    gameObject.GetComponent<BoxCollider>().enabled = false ;
                    
                }

                if (col.gameObject.layer == 14)
                {
                    GlobalGameHandler.isTruck = false;
                }

                GlobalGameHandler.carNo++;
                if (GlobalGameHandler.carNo == 5)
                {
                    GlobalGameHandler.isTruck = true;
                }


                if (GlobalGameHandler.carNo == 6)
                {
                    GlobalGameHandler.isTruck = false;
                    GlobalGameHandler.IScars = true;

                }
                if (GlobalGameHandler.carNo == 10)
                {
                    GlobalGameHandler.IScars = false;
                    GlobalGameHandler.isTruck = false;
                    GlobalGameHandler.IsHeli = true;
                }
                if (GlobalGameHandler.carNo == 11)
                {
                    GlobalGameHandler.isTruck = false;
                    GlobalGameHandler.IScars = true;
                    GlobalGameHandler.IsHeli = false;

                }

                if (GlobalGameHandler.carNo == 16)
                {
                    GlobalGameHandler.isTruck = false;
                    GlobalGameHandler.IScars = false;
                    GlobalGameHandler.IsHeli = false;

                }

                col.GetComponent<Rigidbody>().isKinematic = true;
                col.GetComponent<Rigidbody>().useGravity = false;
            }
		}

        if (GlobalGameHandler.carLoaded)
        {

            // In level 2, Debug.Break pauses the Editor when carNo is 0 or 5 just before the
            // camera retargets.
            if (GlobalGameHandler.LevelNo == 2)
            {
                if (GlobalGameHandler.carNo == 0 || GlobalGameHandler.carNo == 5)
                    Debug.Break();
            }

            RccCamera.GetComponent<VehicleCameraController>().target = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo).transform;
            RccCamera.GetComponent<VehicleCameraController>().targetFixedPosition = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo).transform;
            RccCamera.GetComponent<RCCCarCamera>().playerCar = RccCamera.GetComponent<GamPlayController>().OnCarParking(GlobalGameHandler.carNo);
            

            GlobalGameHandler.carLoaded = false;
            
        }
    }
}
