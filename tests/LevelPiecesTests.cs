/*
 * Covers level pieces such as slow-motion bullets, the runner dog and its camera, waypoints,
 * prefab spawners, scene helpers, triggers and minimap parts. Each test builds a minimal hierarchy
 * with Child and then advances host time. The tests rely on particular child names and orders
 * (Head, Arm, Leg and Wound; Rig's cameras and Hud; polySurface1). They also rely on statics such
 * as LevelNo and DogManager.Jump, which the base constructor restores between tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelPiecesTests : GameTest
{
    /// <summary>
    /// Creates a named child, inactive if asked, at the given local position; with a null parent it
    /// is a root object at that position.
    /// </summary>
    static Transform Child(string name, Transform parent, Vector3 local = default, bool active = true)
    {
        var t = Make(name, parent, active).transform;
        t.localPosition = local;
        return t;
    }

    [Fact]
    public void SlowMotionShotFliesToTheAimedPartAndRestoresIt()
    {
        var boss = Make<CharterScript>("Boss", new Vector3(0, 0, 6));
        boss.tag = "Enemy";
        var body = Make("EnemyBody").transform;
        body.position = new Vector3(0, 0, 6);
        var head = Child("Head", body);
        head.gameObject.AddComponent<BoxCollider>();
        head.tag = "EnemyChild";
        Child("Arm", body);
        Child("Leg", body);
        var part = Child("Wound", body, default, false);
        var robot = Make<PlayerRayController>("Robot");
        robot.IsRobot = true;
        robot.Player = robot.gameObject;
        robot.length = 50;
        Host.Frame();
        // Head sits at the body's origin, z 6, so the ray from the robot hits its near face at z
        // 5.5.
        Assert.Equal(new Vector3(0, 0, 5.5f), robot.GetHitPoint());

        var prefab = Host.Prefab(Body("AS_Bullet 1", Vector3.zero));
        var shot = prefab.AddComponent<SlowMotionController>();
        shot.Blood = Host.Prefab(Make("Blood"));
        shot.length = 5;
        shot.DecayDuration = 100;
        // Once the bullet is spawned, timeScale is 0.1 and the boss is disabled; by 4 s it is 0.3
        // and the bullet is kinematic, by 7 s there is one Blood clone, and by 11 s Wound is shown
        // and timeScale is back to 1.
        var bullet = Object.Instantiate(shot, Vector3.zero, Quaternion.identity);
        Host.Frame();
        Assert.Equal(0.1f, Time.timeScale);
        Assert.False(boss.enabled);
        Host.Run(4);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(bullet.GetComponent<Rigidbody>().isKinematic);
        Host.Run(3);
        Assert.Equal(1, Count("Blood(Clone)"));
        Host.Run(4);
        Assert.True(part.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Host.Run(10);
        // With Head's collider off, a second shot leaves timeScale at 1 for 101 s, past
        // DecayDuration 100.
        head.GetComponent<BoxCollider>().enabled = false;
        Object.Instantiate(shot, Vector3.zero, Quaternion.identity);
        Host.Run(101);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SlowMotionEnemyShotKillsThePlayer()
    {
        var player = Make("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, 0, 6);
        player.AddComponent<BoxCollider>();
        var rig = Child("Rig", player.transform);
        // Cam0, Cam1, Hud, Gun, Model and Dead are added to Rig in that order.
        var cameras = new[] { Child("Cam0", rig).gameObject.AddComponent<Camera>(), Child("Cam1", rig).gameObject.AddComponent<Camera>() };
        var hud = Child("Hud", rig);
        Child("Gun", rig);
        var model = Child("Model", rig).gameObject.AddComponent<Animation>();
        var dead = Child("Dead", rig, default, false);
        Make("FPSmain");
        var bullet = Body("EnemyShot", Vector3.zero);
        Child("Trail", bullet.transform);
        Child("Glow", bullet.transform);
        bullet.AddComponent<SlowMotionEnemyBullet>().Blood = Host.Prefab(Make("Blood"));
        Host.Frame();
        // The first frame sets timeScale to 0.1 and hides the HUD and both cameras; by 4 s it is
        // 0.3 and a death clip plays.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.False(hud.gameObject.activeSelf || cameras[0].enabled || cameras[1].enabled);
        Host.Run(4);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.StartsWith("death", Host.Clip(model));
        Host.Run(3.4f);
        // By 7.4 s Dead is shown and timeScale is 1; LevelOverFlag comes only by 9.4 s, together
        // with the bullet's destruction.
        Assert.True(dead.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GlobalGameHandler.LevelOverFlag);
        Host.Run(2);
        Assert.True(GlobalGameHandler.LevelOverFlag && bullet == null);
        // With the player's collider off, a missing shot leaves timeScale at 1 for 101 s.
        player.GetComponent<BoxCollider>().enabled = false;
        Body("Miss", Vector3.zero).AddComponent<SlowMotionEnemyBullet>();
        Host.Run(101);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RunnerJumpsAndCyclesTheCamera()
    {
        GlobalGameHandler.LevelNo = 3;
        var dog = Make<CharacterController>("Dog").gameObject;
        var jump = dog.AddComponent<Animation>();
        jump["Jump"].length = 0.5f;
        var skin = Child("polySurface1", dog.transform).gameObject.AddComponent<SkinnedMeshRenderer>();
        var runner = dog.AddComponent<PlayeManager>();
        runner.SecondDog = new Material();
        var camera = Make<CameraTargets>("Camera");
        camera.tag = "MainCamera";
        camera.targets = new[] { Child("Behind", null, new Vector3(0, 2, -5)), Child("Side", null, new Vector3(5, 2, 0)), Child("Top", null, new Vector3(0, 9, 0)) };
        Host.Frame();
        // On LevelNo 3 the dog's polySurface1 mesh gets SecondDog, and the camera starts on the
        // first target.
        Assert.Same(runner.SecondDog, skin.material);
        Assert.Equal(new Vector3(0, 2, -5), camera.transform.position);
        // Each K press moves the camera to the next target, wrapping around as 1, 2, then 0.
        foreach (var expected in new[] { 1, 2, 0 })
        {
            Host.Press(KeyCode.K);
            Host.Frame();
            Assert.Equal(camera.targets[expected].position, camera.transform.position);
        }
        Host.Press(KeyCode.J);
        Host.Frames(2);
        // J plays Jump, disables the controller and moves the dog below z -1; after release and
        // 0.6 s, longer than the 0.5 s clip, it returns to idle and Jump is cleared.
        Assert.Equal("Jump", Host.Clip(jump));
        Assert.False(dog.GetComponent<CharacterController>().enabled);
        Assert.True(dog.transform.position.z < -1);
        Host.Release(KeyCode.J);
        Host.Run(0.6f);
        Assert.Equal("idle", Host.Clip(jump));
        Assert.False(PlayeManager.isJump);
        Assert.True(dog.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void DogLandsAfterItsJump()
    {
        // A scene named level4 with build index 4 is registered and loaded before the dog is
        // created.
        Host.RegisterScene("level4", 4, null);
        Host.LoadScene("level4");
        var dog = Make<CharacterController>("Dog").gameObject.AddComponent<DogManager>();
        dog.GetComponent<CharacterController>().enabled = false;
        var hurdle = Make<BoxCollider>("Hurdle", new Vector3(0, 0, 20));
        hurdle.enabled = false;
        dog.Hurdles = new[] { hurdle.gameObject };
        DogManager.Jump = true;
        dog.DogDown();
        // After DogDown, Jump is still true at 0.6 s and false by 0.8 s, and the hurdle collider
        // and the controller are back on.
        Host.Run(0.6f);
        Assert.True(DogManager.Jump);
        Host.Run(0.2f);
        Assert.False(DogManager.Jump);
        Assert.True(hurdle.enabled && dog.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void WaypointsLightOneByOne()
    {
        GlobalGameHandler.LevelNo = 2;
        var player = Make("Dog");
        player.tag = "Player";
        var skin = Child("polySurface1", player.transform).gameObject.AddComponent<SkinnedMeshRenderer>();
        var level = Make<Level2controller>("Level");
        level.Mat1 = new Material();
        level.Mat2 = new Material();
        level.DogDust = new Material();
        level.Cars = new[] { Make("Car") };
        level.Waypoints = Enumerable.Range(0, 3).Select(i =>
        {
            var w = Make("Way" + i);
            w.AddComponent<SphereCollider>();
            w.AddComponent<MeshRenderer>();
            return w;
        }).ToArray();
        Host.Frame();
        // On LevelNo 2 the dog gets DogDust, the car is hidden, and only the first waypoint's
        // collider is on, with Mat2.
        Assert.Same(level.DogDust, skin.material);
        Assert.False(level.Cars[0].activeSelf);
        Assert.Equal(new[] { true, false, false }, level.Waypoints.Select(w => w.GetComponent<SphereCollider>().enabled));
        Assert.Same(level.Mat2, level.Waypoints[0].GetComponent<MeshRenderer>().material);
        // Level2Fun hides that waypoint, enables the next one with Mat2 and sets WayCount to 1.
        level.Level2Fun();
        Assert.False(level.Waypoints[0].activeSelf);
        Assert.True(level.Waypoints[1].GetComponent<SphereCollider>().enabled);
        Assert.Same(level.Mat2, level.Waypoints[1].GetComponent<MeshRenderer>().material);
        Assert.Equal(1, Level2controller.WayCount);
    }

    /// <summary>
    /// Provides four prefabs P0 to P3, a single 10 s interval and a root spawn point at x 300.
    /// </summary>
    static PrefebGenerator Generator(GameObject go, Transform parent)
    {
        var generator = go.AddComponent<PrefebGenerator>();
        generator.prefeb = Enumerable.Range(0, 4).Select(i => Host.Prefab(Make("P" + i))).ToArray();
        generator.timeInstantiate = new[] { 10f };
        generator.ParentPrefeb = parent.gameObject;
        generator.PrefebPostion = Child("SpawnPoint", null, new Vector3(300, 0, 0)).gameObject;
        return generator;
    }

    /// <summary>
    /// Each row gives the clone counts of P0 to P3 at the start, after 4.1 s and after 10.1 s; at
    /// level 0, for example, the counts go 0,1,1,0 to 0,1,2,1 to 1,1,3,1.
    /// </summary>
    [Theory]
    [InlineData(0, new[] { 0, 1, 1, 0 }, new[] { 0, 1, 2, 1 }, new[] { 1, 1, 3, 1 })]
    [InlineData(5, new[] { 0, 1, 0, 0 }, new[] { 0, 1, 0, 1 }, new[] { 0, 1, 0, 1 })]
    [InlineData(8, new[] { 0, 1, 0, 0 }, new[] { 0, 1, 0, 0 }, new[] { 1, 1, 1, 1 })]
    public void SpawnersFillTheLevelByLevelAndTimer(int level, int[] atStart, int[] afterFour, int[] afterTen)
    {
        GlobalGameHandler.LevelNo = level;
        var parent = Make("Spawned").transform;
        Generator(Make("Generator"), parent);
        // GetComponentsInChildren lists the parent's own Transform first, and Skip(1) drops it.
        Transform[] Items() => parent.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        int[] Spawned() => Enumerable.Range(0, 4).Select(i => Items().Count(t => t.name == "P" + i + "(Clone)")).ToArray();
        Host.Frame();
        Assert.Equal(atStart, Spawned());
        // Spawned x positions stay between 300 and 420 at the start and between 300 and 530 by the
        // end.
        Assert.All(Items(), t => Assert.InRange(t.localPosition.x, 300, 420));
        Host.Run(4.1f);
        Assert.Equal(afterFour, Spawned());
        Host.Run(6);
        Assert.Equal(afterTen, Spawned());
        Assert.All(Items(), t => Assert.InRange(t.localPosition.x, 300, 530));
    }

    [Fact]
    public void SpawnerControlSwapsGeneratorsAndSpawnsMoveAndExpire()
    {
        var outer = Make("Outer");
        var inner = Make("Inner", outer.transform);
        var parent = Make("Spawned").transform;
        Generator(outer, parent);
        Generator(inner, parent).enabled = false;
        // The inner object is a child of outer, and by 3.1 s its generator is on while outer's is
        // off; by 6.1 s inner's is off again.
        inner.AddComponent<PrefebControl>().GenerateTime = 3;
        Host.Run(3.1f);
        Assert.True(inner.GetComponent<PrefebGenerator>().enabled);
        Assert.False(outer.GetComponent<PrefebGenerator>().enabled);
        Host.Run(3);
        Assert.False(inner.GetComponent<PrefebGenerator>().enabled);

        var item = Make<PrefebController>("Item");
        Host.Run(2);
        // The item moves along -x, reaching x -1 after 2 s, and is destroyed by 25.1 s.
        Near(new Vector3(-1, 0, 0), item.transform.position);
        Host.Run(23.1f);
        Assert.True(item == null);
        var env = Make<EnvController>("Env");
        env.prefeb = Host.Prefab(Make("Cloud"));
        var life = Make<LifeObject>("Spark");
        Host.Frames(3);
        // EnvController adds one Cloud per frame, 3 in 3 frames, and LifeObject is gone within 2
        // s.
        Assert.Equal(3, Count("Cloud(Clone)"));
        Host.Run(2);
        Assert.True(life == null);
    }

    [Fact]
    public void SceneHelpers()
    {
        var hidden = Make("Hidden");
        var both = Make("Both", null, false);
        Make<LevelController>("Level").obj = new[] { hidden };
        var objects = Make<ObjectController>("Objects");
        objects.objToActivate = new[] { both, Make("Shown", null, false) };
        // Both is in the activate and deactivate lists, and it ends inactive, while Shown ends
        // active.
        objects.objToDeactivate = new[] { both };
        var ui = Make("GameUI");
        var cctv = Make<servilanceCameraOn>("CCTV");
        cctv.gameUI = ui;
        var light = Make<LightContorl>("Siren");
        light.lightt = Make("Bulb");
        var racer = Make<RaceController>("Racer").gameObject.AddComponent<Animation>();
        Host.Frame();
        Assert.False(hidden.activeSelf || both.activeSelf || ui.activeSelf);
        Assert.True(objects.objToActivate[1].activeSelf);
        Assert.Equal("Run2", Host.Clip(racer));
        Host.Run(1);
        // The siren bulb is off at 1 s and on at 1.85 s, and with timeScale 0 it does not change
        // over a further second.
        Assert.False(light.lightt.activeSelf);
        Host.Run(0.85f);
        Assert.True(light.lightt.activeSelf);
        Time.timeScale = 0;
        Host.Run(1);
        Assert.True(light.lightt.activeSelf);
        Time.timeScale = 1;
        // After 6.3 s more at normal speed, the CCTV object is inactive and GameUI is shown again.
        Host.Run(6.3f);
        Assert.False(cctv.gameObject.activeSelf);
        Assert.True(ui.activeSelf);

        Make<LoadScene>("Loader");
        Host.Frame();
        // LoadScene switches to build index 3 on its first frame.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TriggersBoundariesAndPaths()
    {
        var zone = Trigger<OnTriggerL4>("WashZone", new Vector3(0, 0, 5));
        var car = Body("Car", Vector3.zero);
        var wall = Body("Wall", new Vector3(20, 0, 0), "Boundary");
        car.AddComponent<boundaryEect>().spark = Host.Prefab(Make("Spark"));
        var path = Make<PathShow>("Path");
        Child("A", path.transform);
        Child("B", path.transform);
        car.transform.position = new Vector3(0, 0, 4.5f);
        // The car at z 4.5 overlaps the zone at z 5, and isTrigger stays true; once the car has
        // moved away to the wall, it is false.
        Host.Frames(2);
        Assert.True(zone.isTrigger);
        car.transform.position = new Vector3(19.5f, 0, 0);
        Host.Frame();
        Assert.False(zone.isTrigger);
        // The boxes at x 19.5 and 20 overlap from 19.5 to 20, and the spark appears at 19.75, the
        // midpoint of that overlap.
        Assert.Equal(19.75f, GameObject.Find("Spark(Clone)").transform.position.x, 3);
        Host.DrawGizmos();
        // DrawGizmos fills AllPaths with the path followed by its children in order.
        Assert.Equal(new[] { "Path", "A", "B" }, path.AllPaths.Select(t => t.name));
    }

    [Fact]
    public void MinimapPieces()
    {
        var map = Make("Map");
        var rect = map.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200, 160);
        var inner = map.AddComponent<InnerMap>();
        var group = map.AddComponent<MarkerGroup>();
        // The radius is 80 for a 200 × 160 rect, which is half of 160.
        Assert.Equal(80, inner.getMapRadius());
        Assert.Same(rect, group.MarkerGroupRect);
        var arrow = Make("Arrow", map.transform).AddComponent<MapArrow>();
        arrow.gameObject.AddComponent<RectTransform>();
        map.transform.rotation = Quaternion.Euler(0, 0, 30);
        // The map is rotated 30 about z, and after rotate(45) the arrow's world z angle is 45.
        arrow.rotate(Quaternion.Euler(0, 0, 45));
        Near(new Vector3(0, 0, 45), arrow.transform.eulerAngles);
        var log = new StringWriter();
        System.Console.SetError(log);
        // Without a RectTransform, rotate logs RectTransform not found and throws
        // NullReferenceException.
        Assert.Throws<System.NullReferenceException>(() => Make("Plain").AddComponent<MapArrow>().rotate(Quaternion.identity));
        Assert.Contains("RectTransform not found", log.ToString());
    }
}
