// The host's part: the objects that the scenes "Main" and "Mission" hold for the game's scripts, built in code
// with blank placeholders for the art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Build indices 0 and 1 let the scripts load either scene by name or by number. Each load
    /// calls the builder again, so every visit gets fresh objects.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Main", 0, () => MainMenu());
        Host.RegisterScene("Mission", 1, () => Mission());
    }

    /// <summary>
    /// SetParent with false keeps the new object at local origin under its parent, so a child sits
    /// where its parent does; a null parent leaves it a root.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Suffixes count from 0, so Many("Lock", 6, p) gives Lock0 to Lock5.
    /// </summary>
    static GameObject[] Many(string name, int count, Transform parent) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, parent)).ToArray();

    public static MainMenuController MainMenu()
    {
        var menu = Make("MainMenu");
        var ui = Make("Canvas").transform;
        var mm = menu.AddComponent<MainMenuController>();
        mm.MainMenuPanal = Make("MainMenuPanal", ui);
        mm.ModeSelection = Make("ModeSelection", ui);
        mm.ExitPanal = Make("ExitPanal", ui);
        mm.Loading = Make("Loading", ui);
        mm.Next = Make("Next", ui);
        mm.Prev = Make("Prev", ui);
        mm.Vehicle_Panal = Make("Vehicle_Panal", ui);
        // Six level buttons named "1" to "6" sit under ModeSelection, so they show only while that
        // panel is active; Program.Level picks them by these names.
        mm.UnLockLevels = Enumerable.Range(1, 6).Select(i => Make<Button>(i.ToString(), mm.ModeSelection.transform).gameObject).ToArray();
        mm.LockLevels = Many("Lock", 6, mm.ModeSelection.transform);
        mm.ModeSprits = Enumerable.Range(0, 2).Select(i => Make<Button>("Mode" + i, mm.ModeSelection.transform).gameObject).ToArray();
        mm.Vehicles = Many("Vehicle", 4, mm.Vehicle_Panal.transform);
        // One price per entry of Vehicles, by index: the first two cost nothing, the third 500 and
        // the fourth 1000.
        mm.VehiclePrice = new[] { 0, 0, 500, 1000 };
        mm.Cruncey = Make<Text>("Cruncey", ui);
        mm.CarName = Make<Text>("CarName", ui);
        mm.price = Make<Text>("price", mm.Vehicle_Panal.transform);
        mm.Locked = Make<Image>("Locked", mm.Vehicle_Panal.transform);
        mm.Buy = Make<Button>("Buy", mm.Vehicle_Panal.transform);
        mm.Select = Make<Button>("Select", mm.Vehicle_Panal.transform);
        // ModeController sits on the same object as the menu and gets two panels, ModePanel0 and
        // ModePanel1.
        menu.AddComponent<ModeController>().Modes = Many("ModePanel", 2, ui);
        return mm;
    }

    /// <summary>The mission scene with this many vehicles and parking zones; zone i is "Parking"+i,
    /// 40 units ahead of the start for the last one and off to the side for the others.</summary>
    public static GamPlayController Mission(int vehicles = 2, int parkings = 5)
    {
        // The gameplay scripts and the car camera all share this one object, so GetComponent on it
        // finds any of them.
        var cam = Make("RCCMainCamera");
        var gc = cam.AddComponent<GamPlayController>();
        var pm = cam.AddComponent<PlayerManager>();
        var change = cam.AddComponent<RCCCarChange>();
        cam.AddComponent<BRIDAVEX.VehicleCameraController>();
        cam.AddComponent<RCCCarCamera>();
        cam.AddComponent<Camera>();
        var bikeCam = Make("BikeCamera");
        // The bike camera, not this one, carries the MainCamera tag, so a lookup by that tag finds
        // it.
        bikeCam.tag = "MainCamera";
        bikeCam.AddComponent<BikeCamera>();
        bikeCam.AddComponent<Camera>();
        var ui = Make("RCCCanvas").transform;

        // Index 0 is named Truck and the rest Car1, Car2 and so on; with the default of two
        // vehicles that gives Truck and Car1.
        gc.Players = Enumerable.Range(0, vehicles).Select(i => Vehicle(i == 0 ? "Truck" : "Car" + i)).ToArray();
        // With five zones, Parking0 to Parking3 sit at x 30 and z 0, 10, 20 and 30, and Parking4
        // sits 40 units straight ahead; the example drives to Parking4.
        gc.Parking = Enumerable.Range(0, parkings).Select(i => Zone("Parking" + i, i == parkings - 1 ? new Vector3(0, 0, 40) : new Vector3(30, 0, 10 * i))).ToArray();
        gc.Parking2 = new GameObject[0];
        gc.Truckparking = Make("Truckparking");
        // Six roots named Start0 to Start5, all left at the origin; timeLimit and TotalEnemyCount
        // below also hold six entries, one per level.
        gc.PlayerStartPosition = Many("Start", 6, null);
        gc.timeLimit = new[] { 120, 150, 180, 150, 180, 200 };
        gc.TotalEnemyCount = new[] { 0, 0, 0, 0, 0, 0 };
        var levels = Make("AllLevels").transform;
        foreach (var level in Many("Level", 6, levels)) level.SetActive(false);

        gc.GamePlay = Make("GamePlay", ui);
        gc.CarControl = Make("CarControl", ui);
        gc.SuccessPanal = Make("SuccessPanal", ui);
        gc.GameOverPanal = Make("GameOverPanal", ui);
        gc.TimesUpPanal = Make("TimesUpPanal", ui);
        gc.PausePanel = Make("PausePanel", ui);
        gc.SettingPanel = Make("SettingPanel", ui);
        gc.LeftArrow = Make("LeftArrow", ui);
        gc.RightArrow = Make("RightArrow", ui);
        // The pause button and the labels are children of GamePlay, so switching GamePlay off
        // hides them too.
        gc.pauseButton = Make("pauseButton", gc.GamePlay.transform);
        gc.timeUILabel = Make<Text>("timeUILabel", gc.GamePlay.transform);
        gc.LevelLabel = Make<Text>("LevelLabel", gc.GamePlay.transform);
        gc.EnemyCount = Make<Text>("EnemyCount", gc.GamePlay.transform);
        gc.coinCountText = Make<Text>("coinCountText", gc.GamePlay.transform);
        gc.BikeCame = bikeCam;
        gc.HeliBackDoor = Make("HeliBackDoor");
        gc.HeliRamp = Make("HeliRamp");
        gc.helifan1 = Make<TyerRotation>("helifan1", null).gameObject;
        gc.helifan2 = Make<TyerRotation>("helifan2", null).gameObject;
        gc.Ramp1 = Make("Ramp1");
        gc.Ramp2 = Make("Ramp2");

        change.carControls = new[] { Make("Steering", gc.CarControl.transform), Make("TruckUnload", gc.CarControl.transform) };
        change.bikeContorl = new[] { Make("BikeControls", ui) };
        change.heliControls = new[] { Make("HeliControls", ui) };
        // PlayerManager gets the same CarControl object and the same coin label as
        // GamPlayController, so both scripts act on one object.
        pm.CarControl = gc.CarControl;
        pm.RobotControl = Make("RobotControl", ui);
        pm.coinCountText = gc.coinCountText;
        return gc;
    }

    static GameObject Vehicle(string name)
    {
        var v = Make(name);
        v.tag = "Car";
        v.AddComponent<Rigidbody>();
        v.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        v.AddComponent<RCCCarControllerV2>();
        Make("Body", v.transform).AddComponent<BoxCollider>();
        return v;
    }

    /// <summary>
    /// The marker at the given position holds the renderer and the tween. The zone is the marker's
    /// child at local origin, so it shares the marker's world position, and the zone is what is
    /// returned and what GameObject.Find("Parking4") finds.
    /// </summary>
    static GameObject Zone(string name, Vector3 position)
    {
        var marker = Make(name + "Marker");
        marker.transform.position = position;
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<TweenScale>();
        var zone = Make(name, marker.transform);
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(4, 4, 6);
        zone.AddComponent<carparked>();
        return zone;
    }
}
