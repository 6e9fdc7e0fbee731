/*
 * Turns an enemy toward a target on the horizontal plane and fires on a repeating timer. Each
 * frame the target is chosen again: BuutonFunctionHandler.CarObject when it is set, otherwise the
 * object named "Main Player". Beyond Distance the enemy walks using its NavMeshAgent and neither
 * aims nor fires. In range it turns, counts shootDuration down, and when the timer expires stops
 * the agent and spawns EnemyBulletDefault at every BulletPos. An object named "Optimus" has
 * FindPlayer and its agent switched on when out of range and off when it fires.
 */
using UnityEngine;
using UnityEngine.AI;

public class RotateTurret1 : MonoBehaviour {
    public Transform player;
    public float shootDuration;
    public GameObject EnemyBulletDefault;
    public GameObject[] BulletPos;
    NavMeshAgent agent;
    FindPlayer findPlayer;
    public float Distance = 100;

    EnemyHealthController enemyHealthController;
    Vector3 deltaPos;
    /// <summary>
    /// Holds the inspector value of shootDuration, captured in Awake, so the countdown can be
    /// refilled after each shot.
    /// </summary>
    float InitailshootDuration;

    bool lastBullet;
    // Use this for initialization
    void Awake() {
        // Searched from this object upward, so the health controller may sit on a parent.
        enemyHealthController = GetComponentInParent<EnemyHealthController>();
        InitailshootDuration = shootDuration;
    }

    void BulletInstaniate() {
        foreach (GameObject bulletPos in BulletPos) {
            Debug.Log("Firing bullet");
            GameObject obj = Instantiate(EnemyBulletDefault, bulletPos.transform.position, bulletPos.transform.rotation);
        }
    }


    void EnemyShoot() {
        if (enemyHealthController.isRobot) {
            GetComponent<Animator>().Play("Shooting");
        }
        BulletInstaniate();

    }

    void Start() {
        findPlayer = GetComponent<FindPlayer>();
        agent = GetComponent<NavMeshAgent>();
        if (player == null) {
            player = GameObject.Find("Main Player").transform;
        }

    }


    void Update() {
        // The player is re-resolved every frame below. This guard only skips frames while there is
        // nothing to target.
        if (player == null && BuutonFunctionHandler.CarObject == null && GameObject.Find("Main Player") == null) {
            return;
        }

        if (BuutonFunctionHandler.CarObject == null) {
            player = GameObject.Find("Main Player").transform;
        } else if (BuutonFunctionHandler.CarObject != null) {
            player = BuutonFunctionHandler.CarObject.transform;
        }

        if (Vector3.Distance(transform.position, player.transform.position) > Distance) {
            if (gameObject.name == "Optimus") {
                findPlayer.enabled = true;
                agent.enabled = true;
            }
            if (agent.enabled) {
                agent.isStopped = false;
                GetComponent<Animator>().Play("Walking");
                Vector3.Distance(transform.position, player.transform.position);
            }
            return;
        }
        deltaPos = player.position - transform.position;
        // Dropping y keeps the turret upright, so only its yaw changes.
        deltaPos = new Vector3(deltaPos.x, 0f, deltaPos.z);
        Quaternion q = Quaternion.LookRotation(deltaPos, transform.up);
        // The blend factor is deltaTime*8, so at 60 fps each frame covers about 13% of the
        // remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 8f);

        // While paused the countdown freezes and no shots fire.
        if (Time.timeScale == 0)
            return;
        shootDuration -= Time.deltaTime;

        // With shootDuration 2, a shot fires every 2 seconds of scaled time while the target stays
        // in range.
        if (shootDuration < 0) {
            shootDuration = InitailshootDuration;
            if (agent.enabled) {
                agent.isStopped = true;
            }
            if (gameObject.name == "Optimus") {
                findPlayer.enabled = false;
                agent.enabled = false;

            }
            GetComponent<AudioSource>().Play();
            EnemyShoot();
        }
    }
}
