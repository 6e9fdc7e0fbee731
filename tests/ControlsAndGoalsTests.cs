/*
 * Tests the vehicle controls and the level goals on scene objects built with the GameTest helpers.
 * RCCCarChange picks the control set from the chosen vehicle's tag and layer. PlayerManager,
 * BuutonFunctionHandler and Resetbutton switch the touch aim, the tilt steering, the car button
 * and the vehicle reset. Other tests cover level scripts that park vehicles, goal and delivery
 * triggers that set LevelSuccessFlag or show the next parking, and the star that comes back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsAndGoalsTests : GameTest
{
    [Theory]
    [InlineData("Bike", 0)]
    [InlineData("Car", 15)]
    public void ControlsFollowTheChosenVehicle(string tag, int layer)
    {
        // Level 1 with Vehicle_Index 1 makes Players[1] the driven vehicle. The test then sets its
        // tag and layer itself.
        GlobalGameHandler.LevelNo = 1;
        MainMenuController.Vehicle_Index = 1;
        var game = Scenes.Mission(6, 0);
        var bike = game.Players[1];
        bike.tag = tag;
        bike.layer = layer;
        var rider = bike.transform.GetChild(0);
        for (int i = 0; i < 4; i++) Make("Part" + i, rider);
        // The rider is a Rider object under a Seat, which sits under the fourth Part added to the
        // vehicle's first child. The bike camera is expected to find it as BikerMan.
        rider = Make("Rider", Make("Seat", rider.GetChild(3)).transform).transform;
        Host.Frame();
        var change = game.GetComponent<RCCCarChange>();
        // The bike controls come on only for a Bike tag on layer 0, the heli controls only on
        // layer 15, and the car controls in neither case.
        Assert.Equal(new[] { false, tag == "Bike" && layer == 0, layer == 15 },
            new[] { change.carControls[0], change.bikeContorl[0], change.heliControls[0] }.Select(c => c.activeSelf));
        if (tag == "Bike")
        {
            Assert.Same(bike.transform, game.BikeCame.GetComponent<BikeCamera>().target);
            Assert.Same(rider, game.BikeCame.GetComponent<BikeCamera>().BikerMan);
        }
    }

    [Fact]
    public void VehicleControls()
    {
        GlobalGameHandler.LevelNo = 0;
        var game = Scenes.Mission();
        var change = game.GetComponent<RCCCarChange>();
        Host.Frame();
        // At level 0, the second car control set is the active one at first.
        Assert.True(change.carControls[1].activeSelf);
        GlobalGameHandler.isTruck = false;
        // Tagging the player Truck while isTruck is false switches to the first car control set
        // after a frame.
        game.Players[0].tag = "Truck";
        Host.Frame();
        Assert.Equal(new[] { true, false }, change.carControls.Select(c => c.activeSelf));
        change.DisableAllControls();
        Assert.DoesNotContain(true, change.carControls.Concat(change.bikeContorl).Concat(change.heliControls).Select(c => c.activeSelf));

        var touch = game.Players[0].AddComponent<TouchScreenController>();
        touch.touchAim = new TouchScreenVal();
        touch.PlayerCamera = Make("Aim");
        // Each ControlsChange call flips whether TouchScreenController is enabled: off after the
        // first call, on after the second.
        game.GetComponent<PlayerManager>().ControlsChange();
        Assert.False(touch.enabled);
        game.GetComponent<PlayerManager>().ControlsChange();
        Assert.True(touch.enabled);

        var car = game.Players[0].GetComponent<RCCCarControllerV2>();
        var handler = Make<BuutonFunctionHandler>("Buttons");
        handler.rccCarControllerV2 = car;
        handler.UseAccelometer();
        Assert.True(car.tiltSteering);
        handler.UseSteering();
        Assert.False(car.tiltSteering);
    }

    [Fact]
    public void ThePlayerNearACarGetsTheCarButton()
    {
        var handler = Make<BuutonFunctionHandler>("Buttons");
        // The car button starts hidden. The car's trigger is 5 units ahead, and the player starts
        // at the origin.
        handler.carobj = Make("CarButton", null, false);
        var car = Trigger<CarTakeCollisionDetection>("Car", new Vector3(0, 0, 5));
        var player = Player();
        Host.Frame();
        Assert.False(handler.carobj.activeSelf);
        player.transform.position = new Vector3(0, 0, 4);
        // Two frames after entering, the button is shown and the static CarObject points to this
        // car. Leaving hides the button again.
        Host.Frames(2);
        Assert.True(handler.carobj.activeSelf);
        Assert.Same(car.gameObject, BuutonFunctionHandler.CarObject);
        player.transform.position = Vector3.zero;
        Host.Frame();
        Assert.False(handler.carobj.activeSelf);
    }

    [Fact]
    public void ResetLiftsTheFirstMovingVehicleUpright()
    {
        var reset = Make<Resetbutton>("Reset");
        reset.transform.eulerAngles = new Vector3(0, 90, 0);
        var parked = Body("Parked", Vector3.zero);
        parked.GetComponent<Rigidbody>().isKinematic = true;
        var moving = Body("Moving", new Vector3(1, 2, 3));
        moving.transform.eulerAngles = new Vector3(30, 45, 10);
        reset.Players = new[] { parked, moving };
        // The parked vehicle is kinematic and is left alone. The moving one is lifted 3 units (y 2
        // to 5) and turned to the reset object's rotation of (0,90,0).
        reset.ResetCar();
        Assert.Equal(new Vector3(1, 5, 3), moving.transform.position);
        Near(new Vector3(0, 90, 0), moving.transform.eulerAngles);
        Assert.Equal(Vector3.zero, parked.transform.position);
    }

    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, false, false)]
    [InlineData(2, false, true)]
    [InlineData(4, true, false)]
    [InlineData(5, true, true)]
    public void SecondLevelScriptParksTheLevelsVehicles(int level, bool bikes, bool heliPoints)
    {
        GlobalGameHandler.LevelNo = level;
        var script = Make<seconndlevelCarScript>("Parker");
        // Four vehicles of each kind, all at yaw 30 and each with a Body child. The points are
        // spaced along x at z = 10 for cars and z = 20 for helicopters.
        GameObject[] Vehicles(string n) => Enumerable.Range(0, 4).Select(i =>
        {
            var v = Body(n + i, Vector3.zero);
            v.transform.eulerAngles = new Vector3(0, 30, 0);
            Make("Body", v.transform);
            return v;
        }).ToArray();
        Transform[] Points(float z) => Enumerable.Range(0, 4).Select(i => Make("Point", new Vector3(i, 0, z)).transform).ToArray();
        script.Carrs = Vehicles("Car");
        script.Bikes = Vehicles("Bike");
        script.startPos = Points(10);
        script.startPosheli = Points(20);
        Host.Frame();
        var moved = (bikes ? script.Bikes : script.Carrs)[2];
        // Level 0 parks nothing.
        if (level == 0)
        {
            Assert.Null(moved.transform.parent);
            return;
        }
        // Levels 1 and 2 park cars, and levels 4 and 5 park bikes. Levels 2 and 5 use the
        // helicopter points and reset the yaw to 0; the other levels keep yaw 30. A parked vehicle
        // is child of the point at the same index, kinematic, with its first child hidden, and the
        // other kind stays unparented.
        var point = (heliPoints ? script.startPosheli : script.startPos)[2];
        Assert.Same(point, moved.transform.parent);
        Assert.Equal(point.position, moved.transform.position);
        Assert.True(moved.GetComponent<Rigidbody>().isKinematic);
        Assert.False(moved.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(heliPoints ? 0 : 30, moved.transform.eulerAngles.y, 3);
        Assert.Null((bikes ? script.Carrs : script.Bikes)[2].transform.parent);
    }

    [Fact]
    public void GoalsEndTheLevel()
    {
        // The player starts at the origin, outside the goal at z = 5, and is then moved onto it.
        Trigger<LevelComplete>("Goal", new Vector3(0, 0, 5));
        var player = Player();
        Host.Frame();
        Assert.False(GlobalGameHandler.LevelSuccessFlag);
        player.transform.position = new Vector3(0, 0, 5);
        Host.Frame();
        Assert.True(GlobalGameHandler.LevelSuccessFlag);
    }

    /// <summary>
    /// The trigger sits at z = 10 with a DropPoint child offset by (3,0,0). A delivery snaps the
    /// vehicle to (3,0,10).
    /// </summary>
    static T Drop<T>(string name) where T : Component
    {
        var go = Make(name);
        go.transform.position = new Vector3(0, 0, 10);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<MapMarker>();
        Make("DropPoint", go.transform).transform.localPosition = new Vector3(3, 0, 0);
        return go.AddComponent<T>();
    }

    [Fact]
    public void PizzaDeliveredEndsTheLevel()
    {
        var receiver = Drop<PizzaReceiver>("Receiver");
        // The bike starts at z = 9.5, already inside the trigger. The first frame delivers the
        // pizza, sets success and disables the receiver's renderer, collider and marker.
        var bike = Body("Bike", new Vector3(0, 0, 9.5f), "Player");
        Host.Frame();
        Assert.True(GlobalGameHandler.LevelSuccessFlag);
        Assert.Equal(new Vector3(3, 0, 10), bike.transform.position);
        Assert.False(receiver.GetComponent<MeshRenderer>().enabled || receiver.GetComponent<SphereCollider>().enabled || receiver.GetComponent<MapMarker>().enabled);
    }

    [Fact]
    public void BikeDetectionShowsTheNextParking()
    {
        // With PizzaNo 1, only Next1 is shown after the bike arrives. This detector moves the bike
        // to the drop point and hides its marker, but it does not end the level.
        GlobalGameHandler.PizzaNo = 1;
        var detection = Drop<BikeDetection>("Detection");
        detection.nextParking = new[] { Make("Next0"), Make("Next1") };
        Host.Frame();
        Assert.False(detection.nextParking[1].activeSelf);
        var bike = Body("Bike", new Vector3(0, 0, 9.5f), "Player");
        Host.Frame();
        Assert.Equal(new[] { false, true }, detection.nextParking.Select(p => p.activeSelf));
        Assert.Equal(new Vector3(3, 0, 10), bike.transform.position);
        Assert.False(detection.GetComponent<MapMarker>().enabled || GlobalGameHandler.LevelSuccessFlag);
    }

    [Fact]
    public void TakenStarComesBackMirroredAfterSixSeconds()
    {
        var star = Make<StarController>("Star", new Vector3(1, 2, 3));
        var pickup = Make("Pickup", star.transform);
        Host.Frame();
        // Taking the pickup hides it. It stays hidden at 5.9 s and is back by 6.1 s, with the
        // star's y mirrored from 2 to -2.
        pickup.SetActive(false);
        Host.Run(5.9f);
        Assert.False(pickup.activeSelf);
        Host.Run(0.2f);
        Assert.True(pickup.activeSelf);
        Assert.Equal(new Vector3(1, -2, 3), star.transform.position);
    }
}
