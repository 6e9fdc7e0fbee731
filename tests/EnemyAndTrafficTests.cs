/*
 * Runs enemy, turret, police, traffic, civilian and prop components in small scenes built from
 * bare game objects, then advances simulated time and checks positions, animator states, component
 * enables and GlobalGameHandler statics. Time moves only through Host.Run, Host.Frame and
 * Host.Frames, so every timing asserted here is measured from those calls. Agent and TrafficCar
 * bundle the component sets that several tests repeat. The base constructor resets the host and
 * restores statics such as LevelNo and damage_player, so each test starts from the launch values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyAndTrafficTests : GameTest
{
    /// <summary>
    /// Adds the NavMeshAgent, Animator and AudioSource before T, so they already exist when T is
    /// added; the caller gets T back, not the agent.
    /// </summary>
    static T Agent<T>(string name, Vector3 position) where T : Component
    {
        var go = Make<NavMeshAgent>(name, position).gameObject;
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void EnemiesFindAndPunchThePlayer()
    {
        // Target is set before the agents are created, so the player is already in place on their
        // first frame.
        PlayerManager.Target = Player(new Vector3(10, 0, 0));
        var finder = Agent<FindPlayer>("Hunter", Vector3.zero);
        var zombie = Agent<ZombieController>("Zombie", new Vector3(-2, 0, 0.5f));
        // With speed zero the zombie stays at (-2,0,0.5), so the punch checks depend on the player
        // coming to it rather than on the zombie walking.
        zombie.GetComponent<NavMeshAgent>().speed = 0;
        Host.Run(1);
        // After one second the hunter stands at x 3.5 with yaw 90, facing +x toward the player at
        // x 10 but still 6.5 units short of it.
        Near(new Vector3(3.5f, 0, 0), finder.transform.position);
        Assert.Equal(90, finder.transform.eulerAngles.y, 1);
        var animator = zombie.GetComponent<Animator>();
        PlayerManager.Target.transform.position = new Vector3(0, 0, 0.5f);
        // With the player moved beside the zombie there is no animator state at 1.9 s and Punch by
        // 2.1 s, so the first punch falls between those times.
        Host.Run(1.9f);
        Assert.Null(Host.State(animator));
        Host.Run(0.2f);
        Assert.Equal("Punch", Host.State(animator));
        // Forcing Walk tests the repeat: the state is still Walk after 2.8 s and back to Punch by
        // 3.0 s.
        animator.Play("Walk");
        Host.Run(2.8f);
        Assert.Equal("Walk", Host.State(animator));
        Host.Run(0.2f);
        Assert.Equal("Punch", Host.State(animator));
    }

    [Fact]
    public void TurretsAimAndFireWithinRangeAndOptimusWalksBeyond()
    {
        // The player starts at z 20 and is moved to x 20 before any frame runs, which is inside
        // the turret's 30-unit Distance.
        var player = Player(new Vector3(0, 0, 20));
        var turret = Agent<RotateTurret1>("Optimus", Vector3.zero);
        turret.gameObject.AddComponent<FindPlayer>();
        turret.gameObject.AddComponent<EnemyHealthController>().fire = new GameObject[0];
        PlayerManager.Target = player;
        turret.Distance = 30;
        turret.shootDuration = 1;
        turret.EnemyBulletDefault = Host.Prefab(Make("EnemyBullet"));
        // Two barrel children are given, and the later count expects two bullets from a single
        // volley.
        turret.BulletPos = new[] { Make("Barrel0", turret.transform), Make("Barrel1", turret.transform) };
        player.transform.position = new Vector3(20, 0, 0);
        // With shootDuration 1 there is no bullet at 0.9 s and both clones exist by 1.1 s.
        Host.Run(0.9f);
        Assert.Null(GameObject.Find("EnemyBullet(Clone)"));
        Host.Run(0.2f);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "EnemyBullet(Clone)"));
        Assert.True(turret.GetComponent<AudioSource>().isPlaying);
        // Yaw above 85 means the turret has turned toward +x, where the player stands.
        Assert.True(turret.transform.eulerAngles.y > 85);
        Assert.False(turret.GetComponent<NavMeshAgent>().enabled);
        // At x 50 the player is past Distance 30, so one frame later the agent and FindPlayer are
        // enabled again and the animator plays Walking.
        player.transform.position = new Vector3(50, 0, 0);
        Host.Frame();
        Assert.True(turret.GetComponent<NavMeshAgent>().enabled && turret.GetComponent<FindPlayer>().enabled);
        Assert.Equal("Walking", Host.State(turret.GetComponent<Animator>()));
        // CarObject is set for one frame and then destroyed; two frames later turret.player must
        // again be the player's transform.
        BuutonFunctionHandler.CarObject = Make("Car");
        Host.Frame();
        Object.Destroy(BuutonFunctionHandler.CarObject);
        Host.Frames(2);
        Assert.Same(player.transform, turret.player);
    }

    [Fact]
    public void PolicePatrolsAndChasesAfterFifteenSeconds()
    {
        // The patrol runs between From at the origin and To at z 5.
        var patrol = Agent<PoliceAgent>("Patrol", Vector3.zero);
        patrol.initialPoint = Make("From").transform;
        patrol.destination = Make("To", new Vector3(0, 0, 5));
        float farthest = 0;
        // The loop increment calls Host.Frame after each Max, so the first sample is the start
        // position before any frame has run.
        for (int i = 0; i < 100; i++, Host.Frame()) farthest = System.Math.Max(farthest, patrol.transform.position.z);
        // Over 100 frames the farthest z reached is 5 and the final z is about 3, so the patrol
        // has reached To and come partway back.
        Assert.Equal(5, farthest, 3);
        Assert.Equal(3, patrol.transform.position.z, 1);

        var player = Player(new Vector3(10, 0, 0));
        var chaser = Agent<KillingPlayerByPolice>("Chaser", Vector3.zero);
        chaser.GetComponent<NavMeshAgent>().enabled = false;
        // MapMarker starts disabled, so its enabling by 4.1 s can be observed.
        chaser.gameObject.AddComponent<MapMarker>().enabled = false;
        chaser.mainPlayer = player.transform;
        // The player is at (10,0,0) and the offset is (-1,0,0); the chaser stays at the origin
        // until 14.9 s and by 19.9 s stands at (9,0,0), which is the player's position plus this
        // offset.
        chaser.beforeDistanceStop = new Vector3(-1, 0, 0);
        Host.Run(4.1f);
        Assert.True(chaser.GetComponent<MapMarker>().enabled);
        Host.Run(10.8f);
        Assert.Equal(Vector3.zero, chaser.transform.position);
        Host.Run(5);
        Assert.Equal(new Vector3(9, 0, 0), chaser.transform.position);
        Assert.True(chaser.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EnemyBodyIsPushedAwayFromTheRobot()
    {
        // Brute and Robot are default-size boxes 0.9 apart on z, so they overlap on the first
        // frame; the enemy's z velocity must then point away from the Robot.
        var enemy = Body("Brute", Vector3.zero).AddComponent<EnemyScript>();
        Body("Robot", new Vector3(0, 0, 0.9f), "Robot");
        Host.Frame();
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z < 0);
    }

    /// <summary>
    /// Each row pairs a LevelNo with the damage_player value left after one bullet hit; all rows
    /// start from the same launch value, and level 9 leaves 75 against 97, 96 and 95 for levels 0,
    /// 3 and 6.
    /// </summary>
    [Theory]
    [InlineData(0, 97)]
    [InlineData(3, 96)]
    [InlineData(6, 95)]
    [InlineData(9, 75)]
    public void EnemyBulletsHurtThePlayerByLevel(int level, float left)
    {
        GlobalGameHandler.LevelNo = level;
        Player(Vector3.zero);
        // At z 0.9 the bullet box overlaps the player at the origin, so the hit happens on the
        // first frame.
        var bullet = Body("EnemyBullet", new Vector3(0, 0, 0.9f)).AddComponent<MoveBulletEnemy>();
        bullet.spark = Host.Prefab(Make("Spark"));
        Host.Frame();
        Assert.Equal(left, GlobalGameHandler.damage_player);
        // Unity's overloaded == reports a destroyed component as null, so this checks that the
        // bullet was destroyed and that a Spark clone was spawned.
        Assert.True(bullet == null && GameObject.Find("Spark(Clone)") != null);
    }

    /// <summary>
    /// Rows map the enemy's name and the pistol flag to the remaining healthValue and animator
    /// state: Police keeps 50 and plays big_hit_to_head, Optimus keeps 90, Civillian drops to 0,
    /// and Dummy keeps 100 with the pistol but ends at 0 without it.
    /// </summary>
    [Theory]
    [InlineData("Police", true, 50, "big_hit_to_head")]
    [InlineData("Optimus", true, 90, null)]
    [InlineData("Civillian", true, 0, null)]
    [InlineData("Dummy", true, 100, null)]
    [InlineData("Dummy", false, 0, null)]
    public void EnemyBulletsHitEnemiesByNameWithThePistol(string name, bool pistol, float left, string state)
    {
        GlobalGameHandler.pistolSelected = pistol;
        var enemy = Body(name, Vector3.zero, "Enemy");
        var health = enemy.AddComponent<EnemyHealthController>();
        health.fire = new GameObject[0];
        var animator = enemy.AddComponent<Animator>();
        // One frame runs before the shot exists, so the enemy and its health controller have
        // already updated once when the bullet arrives.
        Host.Frame();
        Body("Shot", new Vector3(0, 0, 0.9f)).AddComponent<MoveBulletEnemy>();
        Host.Frame();
        Assert.Equal(left, health.healthValue);
        Assert.Equal(state, Host.State(animator));
    }

    [Fact]
    public void RobotBulletsPunchesPoliceAndTrafficHurtThePlayer()
    {
        Make("Player");
        var shot = Body("RobotShot", new Vector3(0, 0, 20)).AddComponent<EnemyBulletControl>();
        Body("Robot", new Vector3(0, 0, 20.9f), "Robot");
        Host.Frame();
        // The Robot shot leaves damage_player at 95 and destroys itself.
        Assert.Equal(95, GlobalGameHandler.damage_player);
        Assert.True(shot == null);

        // The player enters the fist trigger, leaves it to z 5 and comes back, which gives an exit
        // and a second entry.
        var fist = Trigger<EnemyDemageToPlayer>("Fist", new Vector3(50, 0, 0));
        var player = Body("Hero", new Vector3(50, 0, 0.9f), "Player");
        player.AddComponent<Animator>();
        Host.Frame();
        player.transform.position = new Vector3(50, 0, 5);
        Host.Frame();
        player.transform.position = new Vector3(50, 0, 0.9f);
        Host.Frame();
        // Damage carries over inside this test: 95 after the robot shot, 94 after the fist, and 92
        // after the bike meets traffic.
        Assert.Equal(94, GlobalGameHandler.damage_player);
        Assert.Equal("big_hit_to_head", Host.State(player.GetComponent<Animator>()));

        var bike = Body("Bike", new Vector3(-50, 0, 0)).AddComponent<bikeDetect>();
        Body("Traffic", new Vector3(-50, 0, 0.9f), "TrafficVehicals");
        Host.Frame();
        Assert.Equal(92, GlobalGameHandler.damage_player);
    }

    [Fact]
    public void TrafficHitsBikesHarderFromLevelFour()
    {
        // At LevelNo 4 a bike touching TrafficVehicals leaves 96, and the kinematic StreetLight it
        // touches at z -0.9 must come out non-kinematic.
        GlobalGameHandler.LevelNo = 4;
        var light = Body("Lamp", new Vector3(0, 0, -0.9f), "StreetLight");
        light.GetComponent<Rigidbody>().isKinematic = true;
        Body("Bike", Vector3.zero).AddComponent<bikeDetect>();
        Body("Traffic", new Vector3(0, 0, 0.9f), "TrafficVehicals");
        Host.Frame();
        Assert.Equal(96, GlobalGameHandler.damage_player);
        Assert.False(light.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PoliceBustThePlayer()
    {
        GlobalGameHandler.LevelNo = 1;
        // Scenes.Mission(6, 0) builds the object whose RCCCarChange the detection uses to reach
        // carControls.
        var game = Scenes.Mission(6, 0);
        var police = Body("PoliceCar", new Vector3(0, 0, 30));
        police.AddComponent<NavMeshAgent>();
        var detection = Trigger<playerDetection>("Sight", new Vector3(0, 0, 30));
        detection.transform.SetParent(police.transform);
        detection.tag = "Police";
        detection.bustedText = Make("Busted", null, false);
        detection.playerHealthBar = Make("HealthBar");
        detection.rccCarChange = game.GetComponent<RCCCarChange>();
        var player = Player(new Vector3(0, 0, 35));
        Host.Frame();
        // On the first entry into the sight trigger, damage_player goes from 20 to 10, the police
        // car becomes kinematic and Busted stays hidden.
        GlobalGameHandler.damage_player = 20;
        player.transform.position = new Vector3(0, 0, 30.5f);
        Host.Frame();
        Assert.Equal(10, GlobalGameHandler.damage_player);
        Assert.True(police.GetComponent<Rigidbody>().isKinematic);
        Assert.False(detection.bustedText.activeSelf);
        // Leaving and entering again shows Busted and hides both the health bar and the first car
        // control.
        player.transform.position = new Vector3(0, 0, 35);
        Host.Frame();
        player.transform.position = new Vector3(0, 0, 30.5f);
        Host.Frame();
        Assert.True(detection.bustedText.activeSelf);
        Assert.False(detection.playerHealthBar.activeSelf || detection.rccCarChange.carControls[0].activeSelf);
    }

    /// <summary>
    /// The car's single hoMove point lies 100 units ahead in z, so it drives straight forward; an
    /// empty tyre array leaves TyerRotation nothing to turn.
    /// </summary>
    static GameObject TrafficCar(Vector3 position)
    {
        var car = Body("TrafficCar", position, "TrafficVehicals");
        car.AddComponent<hoMove>().points = new[] { Make("Far", new Vector3(position.x, 0, 100)) };
        car.AddComponent<TyerRotation>().tyers = new Transform[0];
        return car;
    }

    [Fact]
    public void TrafficHaltsOnOverlapAndRestartsTwoSecondsAfter()
    {
        var car = TrafficCar(Vector3.zero);
        var sensor = Trigger<TrafficController>("Sensor", new Vector3(0, 0, 3));
        sensor.transform.SetParent(car.transform);
        var player = Body("Player", new Vector3(20, 0, 3), "Player");
        Host.Frame();
        // Placing the player inside the sensor, 3 units ahead of the car, disables hoMove and
        // TyerRotation within two frames.
        player.transform.position = car.transform.position + new Vector3(0, 0, 3);
        Host.Frames(2);
        Vector3 halted = car.transform.position;
        Assert.False(car.GetComponent<hoMove>().enabled || car.GetComponent<TyerRotation>().enabled);
        player.transform.position = new Vector3(20, 0, 0);
        // After the player leaves, the car stays where it was for 1.9 s, is re-enabled by 2.1 s
        // and has moved forward one frame later.
        Host.Run(1.9f);
        Assert.Equal(halted, car.transform.position);
        Host.Run(0.2f);
        Assert.True(car.GetComponent<hoMove>().enabled && car.GetComponent<TyerRotation>().enabled);
        Host.Frame();
        Assert.True(car.transform.position.z > halted.z);
        player.transform.position = car.transform.position + new Vector3(0, 0, 3);
        Host.Frames(2);
        // If the car is retagged Dead while halted, it stays halted for more than 2.1 s after the
        // player leaves.
        car.tag = "Dead";
        player.transform.position = new Vector3(20, 0, 0);
        Host.Run(2.1f);
        Assert.False(car.GetComponent<hoMove>().enabled);
    }

    [Fact]
    public void TrafficAheadDoesNotHaltTraffic()
    {
        var car = TrafficCar(Vector3.zero);
        var sensor = Trigger<TrafficController>("Sensor", new Vector3(0, 0, 3));
        sensor.transform.SetParent(car.transform);
        // A stopped traffic car at z 3.5 sits inside the sensor, yet the first car keeps moving.
        var ahead = TrafficCar(new Vector3(0, 0, 3.5f));
        ahead.GetComponent<hoMove>().enabled = false;
        Host.Frames(2);
        Assert.True(car.GetComponent<hoMove>().enabled);
    }

    [Fact]
    public void EnemyVehiclesStopForAVehicleAhead()
    {
        var enemy = Body("EnemyTruck", Vector3.zero, "EnemyCar");
        var tyres = Enumerable.Range(0, 4).Select(i => Make("Tyre" + i, enemy.transform).AddComponent<RotationObject>()).ToArray();
        Make("Cab", enemy.transform);
        Make("Eyes", enemy.transform);
        enemy.AddComponent<hoMove>().points = new[] { Make("Far", new Vector3(0, 0, 100)) };
        enemy.AddComponent<EnemyVehicalControls>();
        var ray = enemy.AddComponent<PlayerRayController>();
        // A ray of length 20 reaches the EnemyCar blocker at z 10, and its near face at 9.5
        // (default half-size 0.5) is the expected hit point.
        ray.length = 20;
        var blocker = Body("Blocker", new Vector3(0, 0, 10), "EnemyCar");
        Host.Frame();
        Vector3 stopped = enemy.transform.position;
        Assert.False(enemy.GetComponent<hoMove>().enabled || tyres.Any(t => t.enabled));
        Assert.Equal(new Vector3(0, 0, 9.5f), ray.GetHitPoint());
        // Once the blocker is tagged Ground, the grounded flag is set and movement and all four
        // tyres resume; the next frame moves the truck forward.
        blocker.tag = "Ground";
        Host.Frame();
        Assert.True(ray.isGroundedd && enemy.GetComponent<hoMove>().enabled && tyres.All(t => t.enabled));
        Host.Frame();
        Assert.True(enemy.transform.position.z > stopped.z);
        // Tagged Player, the blocker stops the truck again; moved to z 30, beyond the ray length
        // of 20, it no longer does.
        blocker.tag = "Player";
        Host.Frame();
        Assert.False(enemy.GetComponent<hoMove>().enabled);
        blocker.transform.position = new Vector3(0, 0, 30);
        Host.Frame();
        Assert.True(enemy.GetComponent<hoMove>().enabled);
    }

    [Fact]
    public void WheelsAndPropsTurn()
    {
        // All five checks come after the same 0.5 s run. The spinner's yaw ends at 250, and the
        // rotor at speed 100 turns the blade 50 (100 × 0.5). With multiplier 2 the helper's
        // forward is tilted 10 about x. The axle turns the wheel 250 about x, and the copier gives
        // t[0] a 60 x-rotation taken from t[1]'s 60 yaw.
        var spinner = Make<RotationObject>("Spinner");
        spinner.yRotation = spinner.zRotation = true;
        var wheel = Make("Wheel").transform;
        var axle = Make<TyerRotation>("Axle");
        axle.tyers = new[] { wheel };
        axle.xRotation = true;
        var rotor = Make<TyerRotation>("Rotor");
        rotor.tyers = new[] { Make("Blade").transform };
        rotor.yRotation = true;
        rotor.speed = 100;
        var helper = Make<RotationHelper>("Helper");
        helper.multiplier = 2;
        var copier = Make<TyerRotate>("Copier");
        copier.t = Enumerable.Range(0, 8).Select(i => Make("T" + i).transform).ToArray();
        copier.t[1].rotation = Quaternion.Euler(0, 60, 0);
        Host.Run(0.5f);
        Near(new Vector3(0, 250, 0), spinner.transform.eulerAngles);
        Near(new Vector3(0, 50, 0), rotor.tyers[0].eulerAngles);
        Near(Quaternion.Euler(10, 0, 0) * Vector3.forward, helper.transform.forward);
        Near(Quaternion.Euler(250, 0, 0) * Vector3.up, wheel.up);
        Near(Quaternion.Euler(60, 0, 0) * Vector3.up, copier.t[0].up);
    }

    [Fact]
    public void KickedDoorFreesTheCivilianAndEndsTheLevelAfterEightSeconds()
    {
        var door = Body("Door", Vector3.zero);
        // The door starts kinematic; the kick must make it dynamic, switch its collider off and
        // hide the arrow.
        door.GetComponent<Rigidbody>().isKinematic = true;
        var breaker = door.AddComponent<BreakDoor>();
        breaker.pushForce = 10;
        breaker.directionOfForce = Vector3.forward;
        var civilian = Make<NavMeshAgent>("Civilian", new Vector3(20, 0, 0)).gameObject;
        civilian.AddComponent<Animator>();
        var runner = civilian.AddComponent<CivilianRunToDestination>();
        runner.enabled = false;
        runner.civilliaDestination = Make("Exit").transform;
        breaker.civillian = civilian;
        breaker.arrow = Make("Arrow");
        // The foot starts 5 units away and is moved into contact only after one frame, so the kick
        // is a fresh contact and not an overlap at spawn.
        var foot = Body("Foot", new Vector3(0, 0, -5), "PlayerKick");
        Host.Frame();
        foot.transform.position = new Vector3(0, 0, -0.9f);
        Host.Frame();
        Assert.False(door.GetComponent<BoxCollider>().enabled || door.GetComponent<Rigidbody>().isKinematic || breaker.arrow.activeSelf);
        // The velocity equals pushForce × directionOfForce: 10 × forward = (0,0,10).
        Assert.Equal(new Vector3(0, 0, 10), door.GetComponent<Rigidbody>().velocity);
        Assert.True(runner.enabled);
        Assert.Equal("Run", Host.State(civilian.GetComponent<Animator>()));
        // By 5 s the civilian has been destroyed but level success is not yet set; by 8.1 s it is.
        Host.Run(5);
        Assert.False(GlobalGameHandler.LevelSuccessFlag);
        Assert.True(civilian == null);
        Host.Run(3.1f);
        Assert.True(GlobalGameHandler.LevelSuccessFlag);
    }

    [Fact]
    public void CivilianStaysOnLevelThreeAndMainDoorsFreeNoOne()
    {
        GlobalGameHandler.LevelNo = 3;
        var civilian = Make<NavMeshAgent>("Civilian", new Vector3(20, 0, 0)).gameObject;
        civilian.AddComponent<Animator>();
        civilian.AddComponent<CivilianRunToDestination>().civilliaDestination = Make("Exit").transform;
        // At LevelNo 3 the civilian still exists after 8 s and stands at the origin, where Exit
        // is.
        Host.Run(8);
        Assert.Equal(Vector3.zero, civilian.transform.position);

        // A door tagged Main Door loses its collider on a kick, but the hostage's runner stays
        // disabled.
        var door = Body("Gate", new Vector3(50, 0, 0), "Main Door");
        var breaker = door.AddComponent<BreakDoor>();
        var hostage = Make<CivilianRunToDestination>("Hostage");
        hostage.enabled = false;
        breaker.civillian = hostage.gameObject;
        Body("Foot", new Vector3(50, 0, 0.9f), "PlayerKick");
        Host.Frame();
        Assert.False(hostage.enabled || door.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void KickedWalkerRunsAway()
    {
        var walker = Make<NavMeshAgent>("Walker", Vector3.zero).gameObject;
        // The agent is off, so the walker moves only along its hoMove path toward x -100.
        walker.GetComponent<NavMeshAgent>().enabled = false;
        walker.AddComponent<Animator>();
        walker.AddComponent<hoMove>().points = new[] { Make("Path", new Vector3(-100, 0, 0)) };
        // The walker's trigger box turns the foot's arrival into a trigger contact.
        walker.AddComponent<BoxCollider>().isTrigger = true;
        var run = walker.AddComponent<RunOnHitByPlayer>();
        run.enabled = false;
        run.civillianDestination = Make("Away", new Vector3(0, 0, 10)).gameObject;
        Host.Frame();
        Body("Foot", walker.transform.position + new Vector3(0, 0, -0.9f), "PlayerKick");
        Host.Frame();
        // The kick enables RunOnHitByPlayer and plays Run; 2.5 s later the walker is gone.
        Assert.True(run.enabled);
        Assert.Equal("Run", Host.State(walker.GetComponent<Animator>()));
        Host.Run(2.5f);
        Assert.True(walker == null);
    }

    [Fact]
    public void KicksImpactsAndPoliceContactsAreLogged()
    {
        var log = new StringWriter();
        // The base constructor sends Console.Error to TextWriter.Null, so output is captured here
        // in a StringWriter.
        System.Console.SetError(log);
        Body("Kick", Vector3.zero).AddComponent<KickController>();
        Body("Cop", new Vector3(0, 0, 0.9f), "Police").AddComponent<CollisionDetectionToPolice>();
        Make<CharacterController>("Hero", new Vector3(9, 0, 0)).gameObject.AddComponent<ImpactReciever>();
        Host.Frame();
        Assert.Contains("col.gameObject.tag  Police", log.ToString());
        Assert.Contains("Yup i m in now", log.ToString());
        // Carriage returns are stripped so that a line holding only 0 matches with either line
        // ending.
        Assert.Contains("\n0\n", log.ToString().Replace("\r", ""));
    }
}
