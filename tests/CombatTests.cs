/*
 * Exercises the combat scripts on scene objects built with the GameTest helpers: picking,
 * switching and firing guns, player bullets against enemies, traffic and wrecks, vehicle weapons,
 * enemy deaths that end the level, kicks, special attacks and the robot's hit cooldown. Each test
 * sets GlobalGameHandler statics such as LevelNo or bulletCount first, steps time with Host.Frame,
 * Frames or Run, and then checks components, tags, statics and clones found by name. Enemy,
 * Police, Armed and Shoot build the setups that several tests share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class CombatTests : GameTest
{
    static GameObject Prefab(string name) => Host.Prefab(Body(name, Vector3.zero));

    /// <summary>
    /// Every enemy gets a child named Fire in its fire array, which the death checks expect to be
    /// switched on. A car enemy also gets a Turret child with RotateTurret1, a disabled
    /// NavMeshAgent and an AudioSource. A player at z = -50 is added only when no Main Player
    /// object exists yet, so a second car enemy does not create another one.
    /// </summary>
    static EnemyHealthController Enemy(string name, Vector3 position, bool car = false)
    {
        var enemy = Body(name, position, "Enemy");
        enemy.AddComponent<MeshRenderer>();
        var health = enemy.AddComponent<EnemyHealthController>();
        health.IsCar = car;
        health.fire = new[] { Make("Fire", enemy.transform) };
        if (car)
        {
            var turret = Make("Turret", enemy.transform);
            turret.AddComponent<RotateTurret1>().BulletPos = new GameObject[0];
            turret.AddComponent<NavMeshAgent>().enabled = false;
            turret.AddComponent<AudioSource>();
            if (!GameObject.Find("Main Player")) Player(new Vector3(0, 0, -50));
        }
        return health;
    }

    // The player with both guns, a gun pickup this far ahead and the fire button.
    static (GunSwitch guns, PickingGun pickup, FireBullets fire) Armed(float pickupDistance)
    {
        var player = Player();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        Make("Hand", player.transform);
        Make("Muzzle", player.transform).transform.localPosition = new Vector3(0, 1, 1);
        var guns = player.AddComponent<GunSwitch>();
        guns.guns = new[] { Make("Pistol"), Make("Rifle") };
        guns.bulletNumberText = Make<Text>("Bullets");
        PlayerManager.Target = player;
        var pickup = Trigger<PickingGun>("GunPickup", new Vector3(0, 0, pickupDistance));
        pickup.gunPickUpButton = Make("PickUpButton", null, false);
        pickup.gunSwitchButton = Make("SwitchButton");
        var fire = Make<FireBullets>("FireButton");
        fire.playerBullet = Prefab("Bullet");
        return (guns, pickup, fire);
    }

    [Fact]
    public void GunsArePickedSwitchedAndFired()
    {
        // The pickup is 5 units ahead. The player starts at the origin, out of its reach, and is
        // then moved to z = 4, which is inside it.
        var (guns, pickup, fire) = Armed(5);
        var player = guns.gameObject;
        var animator = player.GetComponent<Animator>();
        var audio = player.GetComponent<AudioSource>();
        Host.Frame();
        Assert.False(pickup.gunSwitchButton.activeSelf);
        player.transform.position = new Vector3(0, 0, 4);
        Host.Frame();
        Assert.True(pickup.gunPickUpButton.activeSelf);
        pickup.GunPicking();
        Host.Frame();
        // Picking up the gun sets the rifle ammo to 3.
        Assert.Equal(3, GlobalGameHandler.bulletCount);
        // Checks that the pickup has been destroyed, the counter reads "Bullets 3" and the switch
        // button is shown.
        Assert.True(pickup == null && guns.bulletNumberText.text == "Bullets 3" && pickup.gunSwitchButton.activeSelf);

        // Starting from the pistol, one SelectGun call switches to the rifle. Only the second gun
        // object stays active, and the animator's Rifle flag is set while Pistol is cleared.
        guns.SelectGun();
        Assert.False(GlobalGameHandler.pistolSelected);
        Assert.Equal(new[] { false, true }, guns.guns.Select(g => g.activeSelf));
        Assert.True(animator.GetBool("Rifle") && !animator.GetBool("Pistol"));
        fire.OnFireButtonDown();
        // A rifle shot spends one bullet, so 3 becomes 2.
        Assert.Equal(2, GlobalGameHandler.bulletCount);
        Assert.Equal("Rifle Shooting", Host.State(animator));
        Assert.True(audio.isPlaying);
        var bullet = GameObject.Find("Bullet(Clone)");
        Assert.Null(bullet.transform.parent);
        // The bullet spawns at the Muzzle in world space and has no parent. Player (0,0,4) plus
        // the muzzle offset (0,1,1) gives (0,1,5).
        Assert.Equal(new Vector3(0, 1, 5), bullet.transform.position);

        guns.SelectGun();
        fire.OnFireButtonDown();
        // After switching back to the pistol, a shot leaves the rifle count at 2.
        Assert.Equal(2, GlobalGameHandler.bulletCount);
        Assert.Equal("Pistol Shooting", Host.State(animator));
    }

    [Fact]
    public void NoBulletsLeftForcesThePistol()
    {
        // The pickup is placed 50 units away, so it stays out of reach.
        var (guns, pickup, fire) = Armed(50);
        GlobalGameHandler.bulletCount = 1;
        Host.Frame();
        guns.SelectGun();
        // With the count at 1, the one rifle shot brings it to 0. The next frame then forces the
        // pistol and hides the switch button, the bullet counter and the rifle.
        fire.OnFireButtonDown();
        Host.Frame();
        Assert.True(GlobalGameHandler.pistolSelected);
        Assert.False(pickup.gunSwitchButton.activeSelf || guns.bulletNumberText.gameObject.activeSelf || guns.guns[1].activeSelf);
    }

    MoveBullet Shoot(Vector3 at)
    {
        // Player bullets are bodies named PlayerBullet. Each shot makes a fresh one, with its own
        // Spark and Explosion prefabs.
        var bullet = Body("PlayerBullet", at).AddComponent<MoveBullet>();
        bullet.spark = Prefab("Spark");
        bullet.explosion = Prefab("Explosion");
        return bullet;
    }

    [Theory]
    [InlineData(0, 100, 75)]
    [InlineData(1, 100, 75)]
    [InlineData(2, 100, 60)]
    [InlineData(2, 25, 0)]
    public void PlayerBulletsHurtEnemiesByLevel(int level, float health, float left)
    {
        // Levels 0 and 1 take 25 per hit (100 leaves 75), and level 2 takes 40 (100 leaves 60). At
        // level 2, 25 health would go to -15, but the test expects exactly 0.
        GlobalGameHandler.LevelNo = level;
        var enemy = Enemy("Tank", new Vector3(0, 0, 10), car: true);
        Host.Frame();
        enemy.healthValue = health;
        // The bullet starts one unit short of the enemy at z = 10 and hits it within one frame.
        var bullet = Shoot(new Vector3(0, 0, 9));
        Host.Frame();
        Assert.Equal(left, enemy.healthValue);
        Assert.True(bullet == null);
        Assert.Equal(1, Count("Spark(Clone)"));
        // The death effects must all be present exactly when health reaches 0: the Fire child is
        // active, the tag is Dead and the turret is disabled.
        Assert.Equal(left == 0, enemy.fire[0].activeSelf && enemy.CompareTag("Dead") && !enemy.GetComponentInChildren<RotateTurret1>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerBulletsWreckTrafficAndSparkOnWrecks()
    {
        // The traffic car is tagged TrafficVehicals, and its Fire child starts inactive.
        var car = Body("Traffic", new Vector3(0, 0, 10), "TrafficVehicals");
        var traffic = car.AddComponent<TrafficDetection>();
        traffic.Fire = Make("Fire", car.transform, false);
        car.AddComponent<hoMove>();
        car.AddComponent<TyerRotation>().tyers = new Transform[0];
        Host.Frame();
        Shoot(new Vector3(0, 0, 9));
        Host.Frame();
        // One hit takes TrafficHealth to 80.
        Assert.Equal(80, traffic.TrafficHealth);
        // Setting 20 means the next 20-point hit brings it to exactly 0. That wrecks the car: it
        // is tagged Dead, its fire is lit, and its hoMove and TyerRotation components are removed.
        traffic.TrafficHealth = 20;
        Shoot(new Vector3(0, 0, 9));
        Host.Frame();
        Assert.True(car.CompareTag("Dead") && traffic.Fire.activeSelf);
        Assert.True(car.GetComponent<hoMove>() == null && car.GetComponent<TyerRotation>() == null);
        // A third shot hits the wreck. One Spark clone is expected afterwards, and the health
        // stays at 0.
        Shoot(new Vector3(0, 0, 9));
        Host.Frame();
        Assert.Equal(1, Count("Spark(Clone)"));
        Assert.Equal(0, traffic.TrafficHealth);
    }

    [Fact]
    public void PlayerBulletsFlyForwardAndExpire()
    {
        var bullet = Shoot(Vector3.zero);
        Host.Run(1);
        // About 10 units after one second means the bullet moves forward at roughly 10 units per
        // second.
        Near(new Vector3(0, 0, 10), bullet.transform.position);
        // By 5.1 seconds in total the bullet has destroyed itself.
        Host.Run(4.1f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void VehicleWeaponsFireFromEveryPoint()
    {
        var truck = Body("Truck", Vector3.zero);
        // The truck faces +x (yaw 90). Point1 adds a local yaw of 10, so its world yaw is 100.
        truck.transform.eulerAngles = new Vector3(0, 90, 0);
        var gun = truck.AddComponent<BulletGenerate>();
        gun.Bullet = Prefab("Shell");
        gun.Missile = Prefab("Rocket");
        gun.Bulletpos = Enumerable.Range(0, 2).Select(i => Make("Point" + i, truck.transform)).ToArray();
        gun.Bulletpos[1].transform.localEulerAngles = new Vector3(0, 10, 0);
        var car = Make<BulletGeneraterCar>("Car", new Vector3(50, 0, 0));
        car.Bullet = gun.Bullet;
        car.Missile = gun.Missile;
        car.Bulletpos = Enumerable.Range(0, 4).Select(i => Make("CarPoint" + i, car.transform)).ToArray();
        // Holding F fires shells from both weapons; five Shell clones are expected. M does the
        // same for rockets.
        Host.Press(KeyCode.F);
        Host.Frame();
        Assert.Equal(5, Count("Shell(Clone)"));
        Host.Release(KeyCode.F);
        Host.Press(KeyCode.M);
        Host.Frame();
        Assert.Equal(5, Count("Rocket(Clone)"));
        var shells = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Shell(Clone)" && t.position.x < 10);
        // The truck's shells take the truck's yaw of 90 even from the turned point, while at least
        // one rocket takes point 1's world yaw of 100.
        Assert.All(shells, s => Near(new Vector3(0, 90, 0), s.eulerAngles));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Rocket(Clone)" && Vector3.Distance(t.eulerAngles, new Vector3(0, 100, 0)) < 1e-3f);

        // A kinematic body tagged StreetLight is expected to be non-kinematic after the next
        // frame.
        var light = Body("Lamp", Vector3.zero, "StreetLight");
        light.GetComponent<Rigidbody>().isKinematic = true;
        Host.Frame();
        Assert.False(light.GetComponent<Rigidbody>().isKinematic);
    }

    static EnemyHealthController Police(Vector3 position)
    {
        // A police enemy is a robot-type enemy. Its health Image sits under a HealthBarFrame
        // child, and its gun has a disabled BoxCollider so that the death checks can see the gun
        // being dropped.
        var police = Enemy("Police", position);
        police.isRobot = true;
        police.health = Make<Image>("HealthBar", police.transform.position);
        police.health.transform.SetParent(Make("HealthBarFrame", police.transform).transform);
        police.gameObject.AddComponent<Animator>();
        police.gameObject.AddComponent<AudioSource>();
        police.gameObject.AddComponent<NavMeshAgent>();
        police.gameObject.AddComponent<FindPlayer>();
        police.gameObject.AddComponent<RotateTurret1>().BulletPos = new GameObject[0];
        police.gameObject.AddComponent<MapMarker>();
        police.policeGun = Make("PoliceGun", police.transform);
        police.policeGun.AddComponent<BoxCollider>().enabled = false;
        return police;
    }

    [Fact]
    public void EnemiesDieOnceAndTheLastEndsTheLevel()
    {
        // The player is placed 200 units away. Two targets must die before the level can end.
        PlayerManager.Target = Player(new Vector3(0, 0, -200));
        GlobalGameHandler.LevelTargetCount = 2;
        var police = Police(new Vector3(30, 0, 0));
        var tank = Enemy("Tank", new Vector3(0, 0, 10), car: true);
        Host.Frame();
        police.healthValue = 75;
        Host.Frame();
        // The health bar fill is healthValue over 100, so 75 gives 0.75.
        Assert.Equal(0.75f, police.health.fillAmount, 3);
        // A police death gives 50 coins and lowers the target count by one. It also plays
        // DeathBack, drops the gun with a Rigidbody added, disables the agent and FindPlayer, and
        // removes the MapMarker.
        police.healthValue = 0;
        Host.Frame();
        Assert.True(police.CompareTag("Dead"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, GlobalGameHandler.LevelTargetCount);
        Assert.Equal("DeathBack", Host.State(police.GetComponent<Animator>()));
        Assert.True(police.policeGun.transform.parent == null && police.policeGun.GetComponent<Rigidbody>() != null);
        Assert.False(police.GetComponent<NavMeshAgent>().enabled || police.GetComponent<FindPlayer>().enabled);
        Assert.True(police.GetComponent<MapMarker>() == null);

        // The tank, killed by a bullet, is the last target. The count reaches 0, the fire is lit
        // and its material turns grey.
        tank.healthValue = 25;
        Shoot(new Vector3(0, 0, 9));
        Host.Frame();
        Assert.Equal(0, GlobalGameHandler.LevelTargetCount);
        Assert.True(tank.fire[0].activeSelf);
        Assert.Equal(Color.grey, tank.GetComponent<MeshRenderer>().material.color);
        // Three seconds later the health bar frame is already hidden, but success is not yet
        // flagged. By 7.1 seconds the level succeeds while the police body still exists, and one
        // second after that it is destroyed.
        Host.Run(3);
        Assert.False(police.health.transform.parent.gameObject.activeSelf || GlobalGameHandler.LevelSuccessFlag);
        Host.Run(4.1f);
        Assert.True(GlobalGameHandler.LevelSuccessFlag && police);
        Host.Run(1);
        Assert.True(police == null);
    }

    [Fact]
    public void ARobotKilledLastEndsTheLevel()
    {
        var game = Scenes.Mission();
        // With the mission's first enemy total set to 1, killing the single police robot is
        // expected to show the success panel within 7.1 seconds.
        game.TotalEnemyCount[0] = 1;
        var police = Police(new Vector3(-30, 0, 0));
        Host.Frame();
        police.healthValue = 0;
        Host.Run(7.1f);
        Assert.True(game.SuccessPanal.activeSelf);
    }

    [Fact]
    public void ExplodingEnemyDropsItsParts()
    {
        var robot = Enemy("Robot", Vector3.zero);
        var exposn = robot.gameObject.AddComponent<Exposn>();
        exposn.pats = new[] { Make("Arm", robot.transform), Make("Leg", robot.transform) };
        Host.Frame();
        Assert.Same(robot.transform, exposn.pats[0].transform.parent);
        // Health below zero is enough to trigger Exposn. Within two frames it unparents every part
        // in pats.
        robot.healthValue = -5;
        Host.Frames(2);
        Assert.True(exposn.pats.All(p => p.transform.parent == null));
    }

    [Theory]
    [InlineData(0, 65)]
    [InlineData(3, 75)]
    public void KicksHurtPoliceWithACooldown(int level, float left)
    {
        GlobalGameHandler.LevelNo = level;
        // A kick at level 0 leaves 65 health, and at level 3 it leaves 75.
        var police = Enemy("Police", new Vector3(0, 0, 5));
        police.gameObject.AddComponent<Animator>();
        police.gameObject.AddComponent<HitPoliceByPlayer>();
        // The foot starts 5 units past the police and is then moved into it, so the trigger is
        // entered during a frame.
        var kick = Body("Foot", new Vector3(0, 0, 10), "PlayerKick");
        Host.Frame();
        kick.transform.position = new Vector3(0, 0, 4.5f);
        Host.Frame();
        Assert.Equal(left, police.healthValue);
        // A kick makes the police body kinematic.
        Assert.True(police.GetComponent<Rigidbody>().isKinematic);
        // The foot is pulled out and brought back in. A second entry inside the cooldown does no
        // damage.
        kick.transform.position = new Vector3(0, 0, 10);
        Host.Frame();
        kick.transform.position = new Vector3(0, 0, 4.5f);
        Host.Frame();
        Assert.Equal(left, police.healthValue);
        // Two seconds later the body is no longer kinematic.
        Host.Run(2);
        Assert.False(police.GetComponent<Rigidbody>().isKinematic);
    }

    [Theory]
    [InlineData(1, false, 70, false)]
    [InlineData(1, true, 10, false)]
    [InlineData(0, false, 10, true)]
    public void SpecialAttackHitsByPlayer(int player, bool ninja, float left, bool gone)
    {
        // Player 1 without ninja does 30 damage (70 left), and with ninja it does 90. Player 0
        // also does 90, and its attack object destroys itself.
        GlobalGameHandler.playerNo = player;
        GlobalGameHandler.isSpecialAttackNinja = ninja;
        var enemy = Enemy("Boss", new Vector3(0, 0, 1));
        enemy.gameObject.AddComponent<Animator>();
        var attack = Body("Attack", Vector3.zero).AddComponent<specialAttack>();
        Host.Frame();
        Assert.Equal(left, enemy.healthValue);
        Assert.Equal(gone, attack == null);
    }

    [Fact]
    public void RobotTakesHitsWithACooldownAndFiresItsSpecialAttack()
    {
        var robot = Make<CharacterController>("Robot").gameObject;
        robot.AddComponent<Animator>();
        var controller = robot.AddComponent<RobotController>();
        controller.Sparks = Prefab("Spark");
        controller.specialAttack = Prefab("Blast");
        controller.firePosition = Make("Hand", robot.transform).transform;
        // The EnemyKick foot sits 0.9 units from the robot. Each hit lowers damage_player by 1.
        Body("EnemyFoot", new Vector3(0, 0, 0.9f), "EnemyKick");
        Host.Frame();
        Assert.Equal(99, GlobalGameHandler.damage_player);
        // No second hit by 0.4 s, but one by 0.6 s. The hit repeats somewhere between those times.
        Host.Run(0.4f);
        Assert.Equal(99, GlobalGameHandler.damage_player);
        Host.Run(0.2f);
        Assert.Equal(98, GlobalGameHandler.damage_player);
        // FireSpecialAttack plays Fire at once. The Blast clone appears between 0.9 and 1.1
        // seconds later, parented to firePosition.
        controller.FireSpecialAttack();
        Assert.Equal("Fire", Host.State(robot.GetComponent<Animator>()));
        Host.Run(0.9f);
        Assert.Null(GameObject.Find("Blast(Clone)"));
        Host.Run(0.2f);
        Assert.Same(controller.firePosition, GameObject.Find("Blast(Clone)").transform.parent);
    }
}
