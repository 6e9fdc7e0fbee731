/*
 * Runs one mission scene. Awake sets up the level chosen by GlobalGameHandler.LevelNo: which
 * vehicle number and parking marker apply, whether truck or helicopter mode is on, the time limit
 * and enemy count, and where the chosen vehicle starts and what the follow camera aims at.
 * OnCarParking hands control to a vehicle, takes it from lower-indexed vehicles, shows the
 * matching parking marker and ramp, and rewrites the static ArrowTarget and PlayerTarget. Update
 * counts the level time down and, when a GlobalGameHandler end flag is set, opens one end panel,
 * shows an ad and freezes time. ShowFlag and LevelPauseFlag gate that panel logic, and the pause,
 * resume and setting buttons switch them together with Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamPlayController : MonoBehaviour
{

	public GameObject BikeCame;
	public GameObject GamePlay;
	public GameObject CarControl;
	public GameObject SuccessPanal;
	public GameObject GameOverPanal;
	public GameObject TimesUpPanal;
	public GameObject PausePanel;
	public GameObject SettingPanel;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject pauseButton;
	public GameObject Levels;

	public Text SuccessText;
	public Text GameOverText;
	public Text TimesUptext;
	public Text PauseText;
	public Text timeUILabel;
	public Text LevelLabel;
	public Text EnemyCount;
	public Text coinCountText;

	private bool ShowFlag;
	/// <summary>
	/// PlayerStartPosition, timeLimit and TotalEnemyCount are indexed by GlobalGameHandler.LevelNo,
	/// so each needs an entry for every level Awake can be given.
	/// </summary>
	public GameObject[] PlayerStartPosition;
	public int[] timeLimit;
	public int[] TotalEnemyCount;
	/// <summary>
	/// Indexed both by vehicle number (GlobalGameHandler.carNo, OnCarParking's number) and by
	/// MainMenuController.Vehicle_Index.
	/// </summary>
	public GameObject[] Players;
	/// <summary>
	/// Parking holds one marker per vehicle number, and index 30 is the marker for helicopter mode.
	/// Parking2 holds the second markers for ramp vehicles, indexed by num - 6 or num - 21.
	/// </summary>
	public GameObject[] Parking;
	public GameObject [] Parking2;

	public GameObject[] Bikes;
	private bool isCar;
	public static bool Adsflag;


	public RCCCarChange rccarcahnge;
   public BRIDAVEX.VehicleCameraController VCamera;


	public GameObject HeliBackDoor;
	public GameObject HeliRamp;

	public GameObject helifan1;
	public GameObject helifan2;

	public GameObject[] vehRemov;

	public MainMenuController MMC;

	public GameObject Ramp1;
	public GameObject Ramp2;

	public GameObject Truckparking;

	/// <summary>
	/// These are static, so they hold one value shared by every instance. Awake and OnCarParking
	/// overwrite them whenever the active vehicle or marker changes.
	/// </summary>
	public static GameObject ArrowTarget;
	public static GameObject PlayerTarget;

	public int lvlno;

	/// <summary>
	/// The static handler flags are cleared first because they persist between scene loads. The
	/// level blocks then set carNo, isTruck and IsHeli before the camera setup and OnCarParking
	/// read them.
	/// </summary>
	void Awake()
	{
		GlobalGameHandler.IsHeli = GlobalGameHandler.IScars = carparked.unload = false;
		carparked.triggcount = 0;

		// Levels 0 and 3 use Parking[0], levels 1 and 4 use Truckparking, and levels 2 and 5 are
		// helicopter levels using Parking[30]. Any other LevelNo leaves carNo, isTruck and the
		// targets as they were.
		if(GlobalGameHandler.LevelNo==0)
		{
			GlobalGameHandler.isTruck = true;
			Parking[0].SetActive (true);
			PlayerTarget = Players [0];
			ArrowTarget = Parking [0];
			GlobalGameHandler.carNo=0;
		}

		if (GlobalGameHandler.LevelNo == 1) {
			GlobalGameHandler.carNo = 5;
			ArrowTarget = Truckparking;
			PlayerTarget = Players [0];
			Truckparking.SetActive (true);
			GlobalGameHandler.isTruck = true;
		}

		if(GlobalGameHandler.LevelNo==2)
		{
			GlobalGameHandler.carNo=10 ;
			Parking[30].SetActive (true);
			GlobalGameHandler.IsHeli = true;
			GlobalGameHandler.isTruck = false;
		}

		if (GlobalGameHandler.LevelNo == 3) {
			Parking[0].SetActive (true);
			PlayerTarget = Players [0];
			ArrowTarget = Parking [0];
			GlobalGameHandler.carNo=15;
			GlobalGameHandler.isTruck = true;
		}

		if (GlobalGameHandler.LevelNo == 4) {
			GlobalGameHandler.carNo=20 ;
			PlayerTarget = Players [0];
			Truckparking.SetActive (true);
			ArrowTarget = Truckparking;
			GlobalGameHandler.isTruck = true;
		}


		if(GlobalGameHandler.LevelNo==5)
		{
			GlobalGameHandler.carNo=25 ;
			Parking[30].SetActive (true);
			GlobalGameHandler.IsHeli = true;
			GlobalGameHandler.isTruck = false;
		}
		// After this loop the active players are the ones on layer 15 plus the chosen vehicle,
		// which is switched on again below.
		foreach(GameObject obj in Players)
		{
			if(obj.layer== 15)
			{
				obj.SetActive(true);
			}
			else
			{
				obj.SetActive(false);
			}

		}

		Levels = GameObject.Find("AllLevels");


		GlobalGameHandler.LevelTime = timeLimit [GlobalGameHandler.LevelNo];
		// On level 2 the vehicle keeps its scene placement and the camera is aimed by the
		// helicopter block below.
		if (GlobalGameHandler.LevelNo != 2) {
			Players [MainMenuController.Vehicle_Index].transform.position = PlayerStartPosition [GlobalGameHandler.LevelNo].transform.position;
			Players [MainMenuController.Vehicle_Index].transform.rotation = PlayerStartPosition [GlobalGameHandler.LevelNo].transform.rotation;
		}
		Players[MainMenuController.Vehicle_Index].SetActive (true);
		if (GlobalGameHandler.LevelNo != 2) {
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().target = Players [MainMenuController.Vehicle_Index].transform;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().targetFixedPosition = Players [MainMenuController.Vehicle_Index].transform;
		}
		// Here isTruck and IScars are both false, so OnCarParking takes its final path. It
		// switches off control for Players[carNo] down to Players[0], skipping 10, shows
		// Parking[30] because IsHeli is true, and returns Players[carNo]'s transform. It runs
		// three times, repeating that work on each call.
		if (GlobalGameHandler.LevelNo == 2||GlobalGameHandler.LevelNo==5) {

			this.GetComponent<BRIDAVEX.VehicleCameraController> ().target = GetComponent<GamPlayController>().OnCarParking (GlobalGameHandler.carNo).transform;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().targetFixedPosition = GetComponent<GamPlayController>().OnCarParking (GlobalGameHandler.carNo).transform;
			GetComponent<RCCCarCamera> ().playerCar = GetComponent<GamPlayController>().OnCarParking (GlobalGameHandler.carNo);
			helifan1.GetComponent<TyerRotation> ().enabled = true;
			helifan2.GetComponent<TyerRotation> ().enabled = true;
			HeliBackDoor.SetActive (true);
			HeliRamp.SetActive (false);
		}
		Levels.transform.GetChild (GlobalGameHandler.LevelNo).gameObject.SetActive (true);
		GlobalGameHandler.TotalEnemy = TotalEnemyCount [GlobalGameHandler.LevelNo];

		GlobalGameHandler.LevelTargetCount = GlobalGameHandler.TotalEnemy;
		LevelLabel.text = string.Empty;
		if (GlobalGameHandler.LevelNo <= 9) {
			GlobalGameHandler.damage_player = 100f;
		}

		Ramp1.SetActive(false);
		Ramp2.SetActive(false);



		// Both interstitials are loaded up front. _interstitialOnExit is shown on pause and
		// _interstitialOnGpEndId by ShowAds at level end. The banner stays hidden during play and
		// is shown only while paused.
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.hideBanner ();

	}

	/// <summary>
	/// Chooses one of three paths by the shared flags. In truck mode it gives control to Players[0]
	/// and shows Parking[number]. In IScars mode it gives control to Players[number] as a car or
	/// bike, possibly with a ramp marker. Otherwise it switches controls off for Players[number]
	/// down to Players[0], then either shows the helicopter marker or re-enables Players[number].
	/// It returns the transform to follow, or null if this GameObject turns inactive during a
	/// marker loop.
	/// </summary>
	public Transform OnCarParking(int number)
	{
		
		// Outside truck mode Players[0] is made kinematic with its engine and control off, so it
		// stays put while another vehicle takes over.
		if (!GlobalGameHandler.isTruck) 
		{
			Players [0].GetComponent<Rigidbody> ().isKinematic = true;
			Players [0].GetComponent<RCCCarControllerV2>().canControl = false;
			Players [0].GetComponent<RCCCarControllerV2> ().runEngineAtAwake = false;
			Players [0].GetComponent<RCCCarControllerV2> ().engineRunning = false;
			Players [0].GetComponent<Rigidbody> ().useGravity=true;
		}
		if (GlobalGameHandler.isTruck) {
			Debug.Log ("in if car paking");

			Players [0].GetComponent<Rigidbody> ().isKinematic = false;
			Players [0].GetComponent<RCCCarControllerV2> ().canControl = true;
			Players [0].GetComponent<RCCCarControllerV2> ().runEngineAtAwake = true;
			Players [0].GetComponent<RCCCarControllerV2> ().engineRunning = true;
			Players [0].GetComponent<BoxCollider> ().enabled = true;
			Players [0].GetComponent<Rigidbody> ().useGravity=true;

			Players [0].GetComponent<RCCCarControllerV2> ().KillOrStartEngine ();
			Ramp1.SetActive(false);
			Ramp2.SetActive(false);
			HeliBackDoor.SetActive (true);
			HeliRamp.SetActive (false);
			// Every marker and its parent's mesh are hidden first, so only Parking[number] shows
			// afterwards. Each Parking entry is expected to have a parent carrying a MeshRenderer.
			for (int i = 0; i < Parking.Length; i++) {
				Parking [i].transform.parent.GetComponent<MeshRenderer> ().enabled = false;
				Parking [i].SetActive (false);
				if (!this.gameObject.activeSelf)
					return null;
			}
			Parking [number].SetActive (true);
			Parking [number].transform.parent.GetComponent<MeshRenderer> ().enabled = true;
			ArrowTarget = Parking [number];
			PlayerTarget = Players[0];
			return Players [0].transform;
		}
		Debug.Log(" IS truck   "+GlobalGameHandler.isTruck);
		// The same number indexes both Players and Parking, so vehicle n parks at marker n.
		if (GlobalGameHandler.IScars) {
			Debug.Log ("in is cars " + GlobalGameHandler.IScars);
			int num = number;
			Debug.Log ("this is the car right now  " + Players [num]);

			// A car gets its engine, child collider and physics back. A bike instead gets touch
			// control and has the bike camera aimed at it. A vehicle with neither component only
			// has its marker set.
			if (Players [num].GetComponent<RCCCarControllerV2> ()) {
				Debug.Log ("this is the car right now  " + Players [num]);
				PlayerTarget = Players [num];
				Players [num].GetComponent<RCCCarControllerV2> ().canControl = true;
				Players [num].GetComponent<RCCCarControllerV2> ().runEngineAtAwake = true;
				Players [num].GetComponent<RCCCarControllerV2> ().engineRunning = true;
				Players [num].GetComponent<RCCCarControllerV2> ().KillOrStartEngine ();
				Players [num].gameObject.transform.GetChild (0).gameObject.SetActive (true);
				Players [num].gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().enabled = true;
				Players [num].gameObject.transform.GetComponent<Rigidbody> ().isKinematic = false;
				Players [num].gameObject.transform.GetComponent<Rigidbody> ().useGravity = true;

				Players [num].gameObject.GetComponent<BoxCollider> ().enabled = true;
			} else if (Players [num].GetComponent<BikeControl> ()) {
				Players [num].GetComponent<BikeControl>().enabled= true;
				Players [num].GetComponent<BikeControl>().controlMode= ControlMode.touch;
				Players [num].GetComponent<BikeControl>().activeControl= true;
				Players [num].gameObject.transform.GetChild (0).gameObject.SetActive (true);
				Players [num].gameObject.transform.GetComponent<BoxCollider> ().enabled = true;
				BikeCame.GetComponent<BikeCamera> ().Starter (Players [number].transform);
				Players [num].gameObject.transform.GetComponent<Rigidbody> ().isKinematic = false;
				Players [num].gameObject.transform.GetComponent<Rigidbody> ().useGravity = true;
			}
			// Clearing isTruck makes later calls skip the truck path.
			GlobalGameHandler.isTruck = false;

			for (int j = 0; j < Parking.Length; j++) {
				Parking [j].transform.parent.GetComponent<MeshRenderer> ().enabled = false;
				Parking [j].SetActive (false);
				if (!this.gameObject.activeSelf)
					return null;
			}

			Parking [num].SetActive (true);
			ArrowTarget = Parking [num];
			Debug.Log (num);
			// Numbers 6–9 and 21–24 need a ramp: 6, 7, 21 and 24 raise Ramp2, while 8, 9, 22 and
			// 23 raise Ramp1. The heli door is swapped for its ramp and the arrow moves to a
			// Parking2 marker. For example, num 8 uses Parking2[2] and num 22 uses Parking2[1], so
			// Parking2 needs at least four entries.
			if (num >= 6 && num <= 9||num >= 21 && num <=24) {
				if(num ==6||num ==7||num ==21||num ==24)
				{
					Ramp2.SetActive(true);
					Ramp1.SetActive(false);
				}
				else
				{
					Ramp2.SetActive(false);
					Ramp1.SetActive(true);					
				}
				HeliBackDoor.SetActive (false);
				HeliRamp.SetActive (true);
				if (num <= 9) {
					Parking2 [num - 6].SetActive (true);
					ArrowTarget = Parking2 [num - 6];
					if (Parking2 [num - 6].transform.parent.GetComponent<MeshRenderer> () != null) {
						Parking2 [num - 6].transform.parent.GetComponent<MeshRenderer> ().enabled = true;
					}
				} else {
					ArrowTarget = Parking2 [num - 21];
					Parking2 [num - 21].SetActive (true);
					if (Parking2 [num - 21].transform.parent.GetComponent<MeshRenderer> () != null) {
						Parking2 [num - 21].transform.parent.GetComponent<MeshRenderer> ().enabled = true;
					}
				}
			}
			else if(num > 9 || num > 24)
			{
				HeliBackDoor.SetActive (false);
				HeliRamp.SetActive (true);
			}
			if (Players [num].GetComponent<RCCCarControllerV2> ()) {
				Players [num].GetComponent<RCCCarControllerV2> ().KillOrStartEngine ();
			}
			return Players[number].transform;
		}
		for (int i = 0; i < Parking.Length; i++) 
		{
			Parking [i].transform.parent.GetComponent<MeshRenderer> ().enabled = false;
			Parking [i].SetActive (false);
			if (!this.gameObject.activeSelf)
				return null;
		}
		// Counts down from number to 0, skipping index 10, and switches off car or bike control on
		// each entry. For example, number 12 disables 12, 11, 9 and so on down to 0. Entries with
		// neither component are left alone.
		for(int i=number;i >= 0;i--)
		{
			if (i == 10)
				continue;
			if(Players[i].GetComponent<RCCCarControllerV2> ()!=null)
			{
				Players[i].GetComponent<RCCCarControllerV2> ().canControl = false;
				Players[i].GetComponent<RCCCarControllerV2> ().runEngineAtAwake = false;
				Players[i].GetComponent<RCCCarControllerV2> ().engineRunning = false;
			}
			else if (Players [i].GetComponent<BikeControl> () != null) {
				Debug.Log ("in bike " + Players [i]);
				Players [i].GetComponent<BikeControl> ().enabled = false;
				Players [i].GetComponent<BikeControl> ().controlMode = ControlMode.simple;
				Players [i].GetComponent<BikeControl> ().activeControl = false;
			}
		}
		// Helicopter mode returns Players[number] with the control that the loop above switched
		// off still off, and points the arrow at Parking[30].
		if (GlobalGameHandler.IsHeli) {
			helifan1.GetComponent<TyerRotation> ().enabled = true;
			helifan2.GetComponent<TyerRotation> ().enabled = true;
			HeliBackDoor.SetActive (true);
			HeliRamp.SetActive (false);
			Parking [30].SetActive (true);
			ArrowTarget = Parking [30];
			return Players [number].transform;
		}
		ArrowTarget = Parking[number];
		Parking [number].SetActive (true);
		Parking [number].transform.parent.GetComponent<MeshRenderer> ().enabled = true;
		// All markers were hidden and only Parking[number] re-shown, so this test picks Ramp2
		// exactly when number is 3 or 4, and Ramp1 otherwise.
		if(!Parking [3].activeSelf&&!Parking[4].activeSelf)
		{
			Ramp1.SetActive (true);
			Ramp2.SetActive (false);
		}
		else
		{
			Ramp1.SetActive (false);
			Ramp2.SetActive (true);
		}
		Debug.Log ("set activeee");
		PlayerTarget = Players[number];
		Players[number].SetActive (true);

		// The loop above switched this vehicle's control off unless number is 10. This block
		// switches it back on, so among indices 0..number only Players[number] keeps control.
		if (Players[number].GetComponent<RCCCarControllerV2> ()) {
			Players[number].GetComponent<RCCCarControllerV2> ().canControl = true;
			Players[number].GetComponent<RCCCarControllerV2> ().runEngineAtAwake = true;
			Players[number].GetComponent<RCCCarControllerV2> ().engineRunning = true;
			Players[number].GetComponent<RCCCarControllerV2> ().KillOrStartEngine ();
			Players[number].gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().enabled = true;
			Players[number].gameObject.transform.GetComponent<Rigidbody> ().isKinematic = false;
			Players[number].gameObject.transform.GetComponent<Rigidbody> ().useGravity = true;
		} else if (Players [number].GetComponent<BikeControl>()) {
			Players [number].GetComponent<BikeControl> ().enabled = true;
			Players [number].GetComponent<BikeControl> ().controlMode = ControlMode.touch;
			Players [number].GetComponent<BikeControl> ().activeControl = true;
			BikeCame.GetComponent<BikeCamera> ().Starter (Players [number].transform);

		}
		GlobalGameHandler.isTruck = false;
		return Players [number].transform;
	}

	/// <summary>
	/// Runs after Awake, so carNo and the level setup are already in place.
	/// </summary>
	void Start ()
	{
		GlobalGameHandler.gameState=GlobalGameHandler.GameState.GameStart;
		VCamera = this.GetComponent<BRIDAVEX.VehicleCameraController> ();
  vehRemov = GameObject.FindGameObjectsWithTag("RStunts");
		rccarcahnge = this.GetComponent<RCCCarChange>();
		// Objects tagged RStunts are hidden only when the chosen vehicle has one of these four
		// names.
		if((Players[MainMenuController.Vehicle_Index].gameObject).name=="Bus B1" || (Players[MainMenuController.Vehicle_Index].gameObject).name=="Bus B2" || (Players[MainMenuController.Vehicle_Index].gameObject).name=="f16" || (Players[MainMenuController.Vehicle_Index].gameObject).name=="f16  2")
		{
			foreach(GameObject rs in vehRemov)
			{
				rs.SetActive(false);
			}
		}

		SuccessPanal.SetActive (false);
		GameOverPanal.SetActive (false);
		TimesUpPanal.SetActive (false);
		PausePanel.SetActive (false);
		GamePlay.SetActive (true);
		SettingPanel.SetActive (false);
		GlobalGameHandler.SecondLevel=false;
		// An entry on layer 15 switches helicopter mode on. Update then uses IsHeli to pick the
		// far camera and the heli controls.
		if (Players [GlobalGameHandler.carNo].layer == 15) {
			GlobalGameHandler.IsHeli = true;
		}
		Starter ();
		// Pads to two digits, so LevelNo 0 shows "Level 01" and LevelNo 9 shows "Level 10".
		if (GlobalGameHandler.LevelNo <= 8)
        {
			LevelLabel.text = "Level 0" + (GlobalGameHandler.LevelNo + 1);
		}
        else
        {
            LevelLabel.text = "Level " + (GlobalGameHandler.LevelNo + 1);
        }
		if (GlobalGameHandler.LevelNo <= 9) {
			GlobalGameHandler.damage_player = 100f;
		}
	}

	public void ControlsPanels()
	{
		// WaitForSeconds uses scaled time, so the six-second wait stands still while
		// Time.timeScale is 0.
		StartCoroutine (waitForControls ());
	}

	IEnumerator waitForControls()
	{
		yield return new WaitForSeconds(6f);
		SettingPanelControl ();
	}

	void Update ()
	{
		Debug.Log (" IS truck   " + GlobalGameHandler.isTruck);
		Debug.Log ("show flag "+ShowFlag);
		// Camera settings are written again every frame. A Car on layer 14 uses the RCC camera;
		// helicopter mode uses a far BRIDAVEX follow with heli controls shown, unless paused or an
		// end panel is up; anything else uses a close BRIDAVEX follow.
		if (Players [GlobalGameHandler.carNo].CompareTag ("Car") && Players [GlobalGameHandler.carNo].layer == 14) {
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.distance = 30;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.height = 10.31f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.viewHeightRatio = 14.22f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.heightDamping = 5.6f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().enabled = false;
			this.GetComponent<RCCCarCamera> ().enabled = true;
		} else if (GlobalGameHandler.IsHeli) {
			foreach (GameObject obj in rccarcahnge.carControls) {
				obj.SetActive (false);
			}
			foreach (GameObject obj in rccarcahnge.heliControls) {
				obj.SetActive (!ShowFlag && !GlobalGameHandler.LevelPauseFlag);
			}
			this.GetComponent<RCCCarCamera> ().enabled = false;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().enabled = true;

			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.distance =45;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.height =20;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.viewHeightRatio =.5f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.heightDamping =2f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.rotationDamping =3f;


		} 
		else {

			this.GetComponent<RCCCarCamera> ().enabled = false;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().enabled = true;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.distance = 10;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.height = 5;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.viewHeightRatio = .5f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.heightDamping = 2f;
			this.GetComponent<BRIDAVEX.VehicleCameraController> ().smoothFollowSettings.rotationDamping = 3f;
		}
		// LevelTargetCount starts equal to TotalEnemy and the count of remaining targets is read
		// from it here. With 5 targets and 3 left, the label reads "[ 2/5 ]".
		EnemyCount.text = "[ " + (GlobalGameHandler.TotalEnemy-GlobalGameHandler.LevelTargetCount).ToString () + "/" + GlobalGameHandler.TotalEnemy.ToString () + " ]";
		// Only the GameStart state set by Start counts time and opens end panels.
		if(GlobalGameHandler.gameState==GlobalGameHandler.GameState.GameStart)
		{
			coinCountText.text = PlayerPrefs.GetInt ("Coins").ToString ();
			// The timer stops once an end panel is up. While paused, deltaTime is 0, so no time is
			// lost. Reaching zero raises the times-up flag, which the branches below act on in the
			// same frame.
			if(!ShowFlag)
			{
				if(GlobalGameHandler.LevelTime<=0f)
				{
					GlobalGameHandler.LevelTimesUpFlag=true;
				}
				else
				{
					GlobalGameHandler.LevelTime -=Time.deltaTime;
					GetTimeString(GlobalGameHandler.LevelTime);
				}
			}
			// At most one end panel opens per run: the first of success, times-up and game-over
			// whose flag is set wins. ShowFlag keeps the check from firing again on later frames.
			// No panel opens while paused.
			if(GlobalGameHandler.LevelSuccessFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag)
			{
				ShowFlag = true;
				Debug.Log("in success flag");
				foreach (GameObject obj in rccarcahnge.carControls) {
					obj.SetActive (false);
				}
				foreach (GameObject obj in rccarcahnge.bikeContorl) {
					obj.SetActive (false);
				}
				try
				{
					this.GetComponent<RadarSystem>().enabled = false;
				}
				catch{
					
				}
				SuccessPanal.SetActive (true);
				CarControl.SetActive (false);
				GamePlay.SetActive (false);
				// LevelNo is clamped to 5 before progress is saved. Saving only ever raises
				// LevelOpen. For example, finishing LevelNo 2 sets it to 4 if it was 3 or less.
				if (GlobalGameHandler.LevelNo >= 6) {
					GlobalGameHandler.LevelNo = 5;
				}
				ShowAds ();
				if(PlayerPrefs.GetInt("LevelOpen")<=GlobalGameHandler.LevelNo+1)
					PlayerPrefs.SetInt("LevelOpen",GlobalGameHandler.LevelNo + 2);
				// A time scale of 0 freezes physics and the timer until a button reloads a scene
				// or resumes.
				Time.timeScale=0;
			}
			else if (GlobalGameHandler.LevelTimesUpFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag) {
				
				ShowFlag = true;


				foreach (GameObject obj in rccarcahnge.carControls) {
					obj.SetActive (false);
				}
				foreach (GameObject obj in rccarcahnge.bikeContorl) {
					obj.SetActive (false);
				}
				TimesUpPanal.SetActive (true);
				try
				{
					this.GetComponent<RadarSystem>().enabled = false;
				}
				catch{

				}
				GamePlay.SetActive (false);
				ShowAds ();
				Time.timeScale=0;
		}
		else if (GlobalGameHandler.LevelOverFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag) {
				foreach (GameObject obj in rccarcahnge.carControls) {
					obj.SetActive (false);
				}
				foreach (GameObject obj in rccarcahnge.bikeContorl) {
					obj.SetActive (false);
				}
				ShowFlag=true;
				GameOverPanal.SetActive (true);
				try
				{
					this.GetComponent<RadarSystem>().enabled = false;
				}
				catch{

				}
				GamePlay.SetActive (false);
				CarControl.SetActive (false);
		    	ShowAds ();			
				Time.timeScale = 0;
			}
		}
	}

	public void OnNextButtonPress()
	{
		
		// Going past LevelNo 5 returns to the Main scene with LevelNo held at 5. Otherwise the
		// Mission scene reloads and Awake sets up the next level.
		GlobalGameHandler.LevelNo++;

		if (GlobalGameHandler.LevelNo >= 6) {
			GlobalGameHandler.LevelNo = 5;
			SceneManager.LoadScene ("Main");
		} else {
			SceneManager.LoadScene ("Mission");
		}
	}

	/// <summary>
	/// isCar records whether CarControl was showing, so SettingPanelTilt or SettingPanelArrows can
	/// restore it after the panel closes.
	/// </summary>
	public void SettingPanelControl()
	{
		GamePlay.SetActive (false);
		SettingPanel.SetActive (true);
		if (CarControl.active) 
		{
			isCar = true;
		} 
		else 
		{
			isCar = false;
		}
		CarControl.SetActive (false);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Closes the settings panel in tilt mode: the arrow buttons are hidden, TiltControl is set,
	/// and time runs again.
	/// </summary>
	public void SettingPanelTilt()
	{
		SettingPanel.SetActive (false);
		GamePlay.SetActive (true);
		if (isCar) {
			CarControl.SetActive (true);
		}
		LeftArrow.SetActive (false);
		RightArrow.SetActive (false);
		GlobalGameHandler.TiltControl = true;
		Time.timeScale = 1;
	}

	/// <summary>
	/// The arrow variant of SettingPanelTilt: the arrows are shown and TiltControl is cleared.
	/// </summary>
	public void SettingPanelArrows()
	{
		SettingPanel.SetActive (false);
		GamePlay.SetActive (true);
		if (isCar) {
			CarControl.SetActive (true);
		}
		LeftArrow.SetActive (true);
		RightArrow.SetActive(true);
		GlobalGameHandler.TiltControl = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// End panels and pause leave Time.timeScale at 0, so the restart sets it back to 1.
	/// </summary>
	public void OnRestartButtonPress()
	{
		Debug.Log("restart");
		Players [GlobalGameHandler.playerNo].SetActive (false);
		SceneManager.LoadScene ("Mission");
		Time.timeScale=1;
	}

	public void OnMainMenuButtonPress()
	{
		SceneManager.LoadScene ("Main");
	}

	/// <summary>
	/// Hides every control set and raises LevelPauseFlag. That flag stops Update from opening end
	/// panels and keeps the heli controls hidden. isCar records CarControl's state for
	/// OnResumeButtonPress. Time is frozen only if it ran at scale 1, so any other scale is left as
	/// it was.
	/// </summary>
	public void OnPauseButtonPress()
	{
		foreach (GameObject obj in rccarcahnge.carControls) {
			obj.SetActive (false);
		}
		foreach (GameObject obj in rccarcahnge.bikeContorl) {
			obj.SetActive (false);
		}
		foreach (GameObject obj in rccarcahnge.heliControls) {
			obj.SetActive (false);
		}

		pauseButton.SetActive (false);
		GlobalGameHandler.LevelPauseFlag = true;
		PausePanel.SetActive (true);
		GamePlay.SetActive (false);
		if (CarControl.active) 
		{
			isCar = true;
		} 
		else 
		{
			isCar = false;
		}
		try
		{
			this.GetComponent<RadarSystem>().enabled = false;
		}
		catch{

		}
		MoPubAds.showBanner();
		MoPubAds.showAd(MoPubAds._interstitialOnExit);
		if (Time.timeScale == 1) 
		{
			Time.timeScale = 0;
		}
	}
	/// <summary>
	/// Restores the car or bike controls by the chosen vehicle's tag. In helicopter mode the heli
	/// controls come back through Update once LevelPauseFlag is false. Clearing ShowFlag lets
	/// Update count time and open an end panel again.
	/// </summary>
	public void OnResumeButtonPress()
	{

		if (GetComponent<GamPlayController> ().Players [MainMenuController.Vehicle_Index].gameObject.tag=="Car") {
			foreach (GameObject obj in rccarcahnge.carControls) {
				obj.SetActive (true);
			}
		} else if (GetComponent<GamPlayController> ().Players [MainMenuController.Vehicle_Index].gameObject.tag=="Bike") {
			foreach (GameObject obj in rccarcahnge.bikeContorl) {
				obj.SetActive (true);
			}
		}
		GlobalGameHandler.LevelPauseFlag = false;
		Time.timeScale = 1;
		PausePanel.SetActive (false);
		GamePlay.SetActive (true);
		ShowFlag = false;
		pauseButton.SetActive (true);
		if(isCar)
		{
			CarControl.SetActive (true);
		}
		try
		{
			this.GetComponent<RadarSystem>().enabled = true;
		}
		catch{

		}
		MoPubAds.hideBanner();
	}
	/// <summary>
	/// Called once for each end panel. It turns the radar off, shows the end-of-level interstitial
	/// loaded in Awake, and removes all vehicle controls and the pause button while the level is
	/// frozen.
	/// </summary>
	void ShowAds ()
	{
		try
		{
			this.GetComponent<RadarSystem>().enabled = false;
		}
		catch{

		}
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		this.GetComponent<RCCCarChange> ().DisableAllControls ();
		pauseButton.SetActive (false);

	}
	/// <summary>
	/// The GlobalGameHandler flags are static and outlive scene loads. Clearing them here keeps a
	/// flag from a finished run from ending the new run on its first Update.
	/// </summary>
	void Starter ()
	{
		Time.timeScale = 1;
		GlobalGameHandler.LevelOverFlag = false;
		GlobalGameHandler.LevelPauseFlag = false;
		GlobalGameHandler.LevelSuccessFlag = false;
		GlobalGameHandler.LevelTimesUpFlag = false;
		GlobalGameHandler.carLoaded = false;
		GlobalGameHandler.IScars = false;
	}
	/// <summary>
	/// Formats whole minutes and seconds as mm:ss, writes the text to the timer label and returns
	/// it. For example, 125.7 s gives minutes 2 and seconds 5, so "02:05". 6000 s gives "100:00".
	/// </summary>
	private string GetTimeString(float sec)
	{
		string timeString = "00:00:00";
		int minutes = (int)sec / 60;
		int seconds = (int)sec - minutes * 60;
		int milliSeconds = (int)((sec - (int)sec) * 100);
		string milliSecondString = "";
		if (milliSeconds < 10)
		{
			milliSecondString = "0"+ milliSeconds.ToString();
		}
		else
		{
			milliSecondString = milliSeconds.ToString();

		}

		string secondString = "";
		if (seconds < 10)
		{
			secondString="0" + seconds.ToString();
		}
		else
		{
			secondString = seconds.ToString();
		}

		string minuteString = "";
		if (minutes < 10)
		{
			minuteString = "0" + minutes.ToString();
		}
		else
		{
			minuteString = minutes.ToString();
		}
		timeString = minuteString + ":" + secondString;
		timeUILabel.text = timeString;
		return timeString;
	}

	/// <summary>
	/// After one second of scaled time, sets GUIController.forwardButtonFlag.
	/// </summary>
	IEnumerator waitDestroyBanner()
	{
		yield return new WaitForSeconds (1f);
		GUIController.forwardButtonFlag = true;
	}
}
