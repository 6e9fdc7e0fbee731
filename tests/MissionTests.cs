/*
 * Exercises the mission scene controller and its parking zones. Mission sets the static level and
 * vehicle index, builds a scene where Players reaches index 25 and Parking reaches index 30, and
 * sets the chosen level's time limit and target count before any frame runs. Fields a test changes
 * between Mission and the first Host.Frame are therefore seen at start-up. Drive moves a vehicle
 * onto a zone and runs one frame so the zone's trigger fires. Results are read from
 * GlobalGameHandler statics, carparked.unload and the scene's panels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Both are replaced on each Mission call. Tests that reload the scene look the controller up
    /// again themselves.
    /// </summary>
    GamPlayController game;
    RCCCarChange change;

    // The mission scene for a level, with every vehicle and parking slot the six levels index.
    GamPlayController Mission(int level, int vehicle = 0, int time = 120)
    {
        GlobalGameHandler.LevelNo = level;
        MainMenuController.Vehicle_Index = vehicle;
        Scenes.Register();
        game = Scenes.Mission(26, 31);
        // This becomes the starting LevelTime. One frame later, LevelStarts expects 120 minus that
        // frame's deltaTime.
        game.timeLimit[level] = time;
        game.TotalEnemyCount[level] = 5;
        change = game.GetComponent<RCCCarChange>();
        return game;
    }

    static void Drive(GameObject vehicle, GameObject zone)
    {
        // Placing the vehicle on the zone and running one frame is what lets the zone's trigger
        // see it.
        vehicle.transform.position = zone.transform.position;
        Host.Frame();
    }

    [Theory]
    [InlineData(0, 0, true, false)]
    [InlineData(1, 5, true, false)]
    [InlineData(2, 10, false, true)]
    [InlineData(3, 15, true, false)]
    [InlineData(4, 20, true, false)]
    [InlineData(5, 25, false, true)]
    public void EachLevelStartsItsVehicleAndMode(int level, int carNo, bool truck, bool heli)
    {
        // Going by the data, levels 2 and 5 start as helicopter levels with carNo 10 and 25, and
        // the others as truck levels with carNo equal to level × 5. The arrow targets Parking[30]
        // on heli levels, Truckparking on levels 1 and 4, and Parking[0] otherwise.
        Mission(level);
        Host.Frame();
        Assert.Equal(carNo, GlobalGameHandler.carNo);
        Assert.Equal(truck, GlobalGameHandler.isTruck);
        Assert.Equal(heli, GlobalGameHandler.IsHeli);
        var target = heli ? game.Parking[30] : level == 1 || level == 4 ? game.Truckparking : game.Parking[0];
        Assert.Same(target, GamPlayController.ArrowTarget);
        Assert.True(target.activeSelf);
        // The camera follows Players[carNo] only on heli levels. Truck levels follow Players[0]
        // even when carNo is nonzero.
        Assert.Same(game.Players[heli ? carNo : 0].transform, game.GetComponent<BRIDAVEX.VehicleCameraController>().target);
        Assert.True(GameObject.Find("AllLevels").transform.GetChild(level).gameObject.activeSelf);
        // The label pads with a literal 0, so level index 3 shows "Level 04".
        Assert.Equal("Level 0" + (level + 1), game.LevelLabel.text);
    }

    [Fact]
    public void LevelStarts()
    {
        Mission(3);
        // The start point is moved before the first frame, so the truck must be placed there by
        // start-up.
        game.PlayerStartPosition[3].transform.position = new Vector3(5, 0, 7);
        Host.Frame();
        var truck = game.Players[0];
        Assert.Equal(new Vector3(5, 0, 7), truck.transform.position);
        Assert.True(truck.activeSelf);
        Assert.False(game.Players[1].activeSelf);
        Assert.Same(truck, PlayerManager.Target);
        // One frame has already ticked the timer, so the expected time is 120 minus deltaTime,
        // compared to three decimals.
        Assert.Equal(120 - Time.deltaTime, GlobalGameHandler.LevelTime, 3);
        Assert.Equal(5, GlobalGameHandler.LevelTargetCount);
        Assert.False(game.SuccessPanal.activeSelf || game.GameOverPanal.activeSelf || game.TimesUpPanal.activeSelf || game.PausePanel.activeSelf);
        Assert.True(change.carControls[0].activeSelf);
        Assert.False(change.bikeContorl[0].activeSelf || change.heliControls[0].activeSelf);
        Assert.Contains("hide banner", MoPubAds.calls);
    }

    [Fact]
    public void ALevelStartsWithoutTheLastLevelsHeliAndCarFlags()
    {
        Mission(1);
        Host.RegisterScene("Mission", 1, () => Scenes.Mission(26, 31));
        // Level 1 ends by unloading the truck, named "animated truck", at a truckpark2 zone. That
        // sets IScars, and Next then loads level 2, whose arrow must point at Parking[30].
        game.Players[0].name = "animated truck";
        // Parking2 gets four ramp objects, each a child of its own RampMarker object.
        game.Parking2 = Enumerable.Range(0, 4).Select(i => Make("Ramp" + i, Make("RampMarker").transform)).ToArray();
        // The zone sits 60 units from the origin, so the truck is not inside it until Drive moves
        // it there.
        var unload = Trigger<carparked>("Truckparking", new Vector3(0, 0, 60)).gameObject;
        unload.tag = "truckpark2";
        game.Truckparking = unload;
        Host.Frame();
        Drive(game.Players[0], unload);
        Assert.True(GlobalGameHandler.IScars);
        game.OnNextButtonPress();
        Host.Frame();
        game = Object.FindObjectOfType<GamPlayController>();
        Assert.Same(game.Parking[30], GamPlayController.ArrowTarget);
        Assert.True(game.Parking[30].activeSelf);
        var heliZone = game.Parking[1].GetComponent<carparked>();
        // Parking[1] becomes a truckpark3 zone that takes the heli. Driving the heli in moves
        // carNo on to 11.
        heliZone.tag = "truckpark3";
        heliZone.gameObject.SetActive(true);
        heliZone.heli = game.Players[10];
        heliZone.helipos = heliZone.transform;
        game.Players[10].name = "heli";
        game.Players[10].SetActive(true);
        Drive(game.Players[10], heliZone.gameObject);
        Assert.Equal(11, GlobalGameHandler.carNo);

        // Level 5 is started, then the player returns to the menu and picks button "1". Two frames
        // later the truck flag must be set, and both the heli flag and the heli controls must be
        // off, so no heli state carries over from the finished level.
        GlobalGameHandler.LevelNo = 5;
        Host.LoadScene("Mission");
        Host.Frame();
        Object.FindObjectOfType<GamPlayController>().OnMainMenuButtonPress();
        Host.Frame();
        Object.FindObjectOfType<MainMenuController>().LevelSelectButtonPress(GameObject.Find("1").GetComponent<UnityEngine.UI.Button>());
        Host.Frames(2);
        Assert.True(GlobalGameHandler.isTruck);
        Assert.False(GlobalGameHandler.IsHeli || Object.FindObjectOfType<RCCCarChange>().heliControls[0].activeSelf);
    }

    [Fact]
    public void CountdownAndEndPanels()
    {
        // A 126-second limit with 0.3 seconds run shows "02:05", so 125.7 seconds is truncated
        // rather than rounded up.
        Mission(0, time: 126);
        Host.Run(0.3f);
        Assert.Equal("02:05", game.timeUILabel.text);
        GlobalGameHandler.LevelTargetCount = 2;
        Host.Frame();
        // With 2 of 5 targets left, the label shows the number done: 5 - 2 = 3.
        Assert.Equal("[ 3/5 ]", game.EnemyCount.text);
        // Success on level 0 raises LevelOpen to 2, hides every vehicle control, stops time and
        // shows the end interstitial as the last ad call.
        GlobalGameHandler.LevelSuccessFlag = true;
        Host.Frame();
        Assert.True(game.SuccessPanal.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
        Assert.DoesNotContain(true, change.carControls.Concat(change.bikeContorl).Concat(change.heliControls).Select(c => c.activeInHierarchy));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("show interstitial-gameplay-end", MoPubAds.calls.Last());
    }

    [Fact]
    public void TimeOutAndLevelOverOpenTheirPanels()
    {
        // A 1-second limit runs out within 1.1 seconds. That opens the times-up panel instead of
        // success and stops time.
        Mission(1, time: 1);
        PlayerPrefs.SetInt("LevelOpen", 5);
        Host.Run(1.1f);
        Assert.True(game.TimesUpPanal.activeSelf);
        Assert.False(game.SuccessPanal.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Level 1 succeeds later with LevelOpen already at 5 and leaves it at 5 instead of setting
        // it to 2.
        Mission(1);
        Host.Frame();
        GlobalGameHandler.LevelOverFlag = true;
        Host.Frame();
        Assert.True(game.GameOverPanal.activeSelf);
        // Success set while the game-over panel is up is still picked up after resume.
        GlobalGameHandler.LevelSuccessFlag = true;
        game.OnResumeButtonPress();
        Host.Frame();
        Assert.True(game.SuccessPanal.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
    }

    [Fact]
    public void PauseAndPanelButtons()
    {
        Mission(0);
        Host.Frame();
        game.OnPauseButtonPress();
        // Pause shows the pause panel, sets the pause flag, hides gameplay UI and car controls,
        // and sets timeScale to 0. Resume undoes each of these and hides the banner.
        Assert.True(game.PausePanel.activeSelf && GlobalGameHandler.LevelPauseFlag);
        Assert.False(game.GamePlay.activeSelf || game.pauseButton.activeSelf || change.carControls[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        game.OnResumeButtonPress();
        Assert.False(game.PausePanel.activeSelf || GlobalGameHandler.LevelPauseFlag);
        Assert.True(game.GamePlay.activeSelf && change.carControls[0].activeSelf && game.CarControl.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("hide banner", MoPubAds.calls.Last());

        // The setting panel opens after a delay between 5.9 and 6.1 seconds of run time, and it
        // stops time once shown.
        game.ControlsPanels();
        Host.Run(5.9f);
        Assert.False(game.SettingPanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(game.SettingPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Tilt turns tilt on and hides the arrows. SettingPanelControl followed by
        // SettingPanelArrows turns tilt off, shows both arrows and restores timeScale 1.
        game.SettingPanelTilt();
        Assert.True(GlobalGameHandler.TiltControl && game.CarControl.activeSelf);
        Assert.False(game.LeftArrow.activeSelf || game.SettingPanel.activeSelf);
        game.SettingPanelControl();
        game.SettingPanelArrows();
        Assert.False(GlobalGameHandler.TiltControl);
        Assert.True(game.LeftArrow.activeSelf && game.RightArrow.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Restart deactivates the truck at once and reloads Mission on the next frame, which gives
        // a new controller instance.
        game.OnRestartButtonPress();
        Assert.False(game.Players[0].activeSelf);
        Host.Frame();
        Assert.NotSame(game, Object.FindObjectOfType<GamPlayController>());
        Assert.Equal("Mission", Application.loadedLevelName);
    }

    [Fact]
    public void HeliControlsStayHiddenWhilePausedOrEndedAndResumeBringsBackTheRadar()
    {
        Mission(2);
        // Tagging the heli before start makes it the current vehicle. Pausing must hide the heli
        // controls and disable the radar, and resuming brings both back.
        game.Players[10].tag = "Heli";
        var radar = game.gameObject.AddComponent<RadarSystem>();
        Host.Frame();
        game.OnPauseButtonPress();
        Host.Frame();
        Assert.False(change.heliControls[0].activeSelf || radar.enabled);
        game.OnResumeButtonPress();
        Host.Frame();
        Assert.True(change.heliControls[0].activeSelf && radar.enabled);
        GlobalGameHandler.LevelSuccessFlag = true;
        // Two frames after success, the heli controls must be hidden again.
        Host.Frames(2);
        Assert.False(change.heliControls[0].activeSelf);
    }

    [Fact]
    public void NextGoesToTheNextLevelOrBackToTheMenu()
    {
        Mission(4);
        Host.Frame();
        // Next from level 4 moves to 5. A second Next stays at 5 and loads Main on the next frame,
        // since 5 is the last level.
        game.OnNextButtonPress();
        Assert.Equal(5, GlobalGameHandler.LevelNo);
        game.OnNextButtonPress();
        Assert.Equal(5, GlobalGameHandler.LevelNo);
        Host.Frame();
        Assert.Equal("Main", Application.loadedLevelName);
        Object.FindObjectOfType<GamPlayController>();
        game.OnMainMenuButtonPress();
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void ParkingInTheSuccessZoneLoadsTheTruckAndEndsTheLevel()
    {
        Mission(0);
        Host.Frame();
        var truck = game.Players[0];
        // On level 0, Parking[4] is the success zone. Entering it sets success and carNo 1,
        // unparents the truck, leaves only Parking[1] active and moves the arrow there, while the
        // camera stays on the truck.
        Drive(truck, game.Parking[4]);
        Assert.True(GlobalGameHandler.LevelSuccessFlag);
        Assert.Equal(1, GlobalGameHandler.carNo);
        Assert.Null(truck.transform.parent);
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 31).Where(i => game.Parking[i].activeSelf));
        Assert.Same(game.Parking[1], GamPlayController.ArrowTarget);
        Assert.Same(truck.transform, game.GetComponent<RCCCarCamera>().playerCar);
        Host.Frame();
        // The success panel appears on the frame after the flag is set.
        Assert.True(game.SuccessPanal.activeSelf);
    }

    [Fact]
    public void ParkingHandsControlToTheNextVehicle()
    {
        Mission(2);
        var heli = game.Players[10];
        // Layer 15 is set before start. Parking the heli at Parking[30] must make it kinematic,
        // parent it under the zone's parent and stop that parent's renderer and scale tween.
        heli.layer = 15;
        Host.Frame();
        var zone = game.Parking[30];
        Drive(heli, zone);
        Assert.True(heli.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(zone.transform.parent, heli.transform.parent);
        Assert.False(zone.transform.parent.GetComponent<MeshRenderer>().enabled || zone.transform.parent.GetComponent<TweenScale>().enabled);
        Assert.False(zone.GetComponent<BoxCollider>().enabled || heli.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        // Control passes to Players[11]: carNo 11, car mode, controllable and followed by the
        // camera, with Parking[11] and the heli ramp shown and the zone and back door hidden.
        Assert.Equal(11, GlobalGameHandler.carNo);
        Assert.True(GlobalGameHandler.IScars && !GlobalGameHandler.IsHeli);
        Assert.True(game.Players[11].GetComponent<RCCCarControllerV2>().canControl);
        Assert.True(game.Parking[11].activeSelf && game.HeliRamp.activeSelf);
        Assert.False(zone.activeSelf || game.HeliBackDoor.activeSelf);
        Assert.Same(game.Players[11].transform, game.GetComponent<BRIDAVEX.VehicleCameraController>().target);
    }

    [Theory]
    [InlineData("Parking4", 3, true)]
    [InlineData("Parking5", 4, true)]
    [InlineData("Parking5", 0, false)]
    [InlineData("P51", 5, true)]
    public void SuccessZonesEndOnlyTheirLevels(string name, int level, bool success)
    {
        Mission(level);
        Host.Frame();
        // Parking[3] is renamed to each success-zone name. Only the matching level succeeds, so
        // "Parking5" ends level 4 but not level 0.
        var zone = game.Parking[3];
        zone.name = name;
        zone.SetActive(true);
        Drive(game.Players[0], zone);
        Assert.Equal(success, GlobalGameHandler.LevelSuccessFlag);
    }

    [Fact]
    public void TruckZonesHoldUnloadModeUntilParkingEight()
    {
        Mission(0);
        Host.Frame();
        var truckZone = game.Parking[2];
        // A truckpark2 zone sets carparked.unload without changing carNo. A zone named "Parking8"
        // clears it, and the first zone is destroyed, which Unity's overloaded == reports as null.
        truckZone.tag = "truckpark2";
        truckZone.SetActive(true);
        Drive(game.Players[0], truckZone);
        Assert.True(carparked.unload);
        Assert.Equal(0, GlobalGameHandler.carNo);
        var end = game.Parking[3];
        end.name = "Parking8";
        end.SetActive(true);
        Drive(game.Players[0], end);
        Assert.False(carparked.unload);
        Assert.True(truckZone == null);
    }

    [Fact]
    public void ZonesShowTheControlsOfTheCurrentVehicle()
    {
        Mission(0);
        Host.Frame();
        // Retagging the vehicle "Bike" switches the shown controls to the bike set on the next
        // frame.
        game.Players[0].tag = "Bike";
        Host.Frame();
        Assert.True(change.bikeContorl[0].activeSelf);
        Assert.False(change.carControls[0].activeSelf || change.heliControls[0].activeSelf);
    }

    [Fact]
    public void ParkingTriggerHandsOnToTheNextOne()
    {
        // When a Car-tagged body enters a parking trigger under a shared parent, the trigger
        // should disable its own collider and enable its sibling's. The car starts 5 units away,
        // so it only enters on the second frame.
        var group = Make("ParkingGroup");
        var first = Make("First", group.transform);
        first.AddComponent<BoxCollider>().isTrigger = true;
        first.AddComponent<parking>();
        var next = Make("Next", group.transform).AddComponent<BoxCollider>();
        next.enabled = false;
        var car = Make<Rigidbody>("Car", new Vector3(0, 0, 5));
        car.tag = "Car";
        car.gameObject.AddComponent<BoxCollider>();
        Host.Frame();
        Assert.True(first.GetComponent<BoxCollider>().enabled);
        car.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(next.enabled);
        Assert.False(first.GetComponent<BoxCollider>().enabled);
    }
}
