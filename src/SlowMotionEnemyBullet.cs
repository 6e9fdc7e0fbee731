/*
 * Plays a slow-motion kill shot. On spawn the bullet records the position of the "Player" object
 * as a fixed target, disables some of its children and cameras, and slows the game to a tenth of
 * normal speed. It flies straight at that point and speeds up in steps. After half a second a
 * forward raycast may spawn one blood effect on the Player. When it collides with the Player it
 * plays a death animation, freezes in place, and later restores normal time, sets
 * GlobalGameHandler.LevelOverFlag and destroys itself; OnDestroy also resets timeScale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SlowMotionEnemyBullet : MonoBehaviour {
    public float speed;
    public GameObject dummyPosition;
    public GameObject Blood;
    Vector3 point;
    Vector3 EnemyPos;

    public float chngPvt;
    public float length;
    public float DecayDuration;

    RaycastHit hit1;
    int value;

    bool flg;
    bool flg1;
    // Use this for initialization
    void Awake() {
        // The integer overload excludes the upper bound, so this yields 0 or 1, choosing death1 or
        // death2.
        value = Random.Range(0, 2);

        // The target is captured once, so later player movement does not redirect the bullet.
        EnemyPos = GameObject.Find("Player").transform.position;
        GameObject.Find("Player").transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        GameObject.Find("Player").transform.GetChild(0).GetChild(0).gameObject.GetComponent<Camera>().enabled = false;
        GameObject.Find("Player").transform.GetChild(0).GetChild(1).gameObject.GetComponent<Camera>().enabled = false;
        // This lifetime counts scaled time, so the slowdown stretches it in real seconds.
        Destroy(this.gameObject, 10);
        dummyPosition = GameObject.Find("FPSmain");
        StartCoroutine(WaitForSpeed());
    }

    void Start() {
        // Slows the whole game to a tenth of normal speed until WaitForBullet, or the bullet's
        // end, sets timeScale back to 1.
        Time.timeScale = 0.1f;

        StartCoroutine(WaitForRay());
    }

    void FixedUpdate() {

    }

    void Update() {
        // deltaTime is scaled, so at 0.1 time scale a speed of 60 covers 6 units per real second.
        transform.position = Vector3.MoveTowards(transform.position, EnemyPos, speed * Time.deltaTime);
        // Aiming at the target at the bullet's own height keeps it level.
        Vector3 lookTowards = new Vector3(EnemyPos.x, transform.position.y, EnemyPos.z);
        transform.LookAt(lookTowards);
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.up * chngPvt, fwd * length, Color.yellow);
        if (Physics.Raycast(transform.position + transform.up * chngPvt, fwd * length, out hit1, length)) {
            // flg1 holds off hit tests until WaitForRay sets it, and flg limits blood to a single
            // spawn.
            if (flg1) {
                Debug.Log("CHK tag " + hit1.collider.tag);
                if (hit1.collider.CompareTag("Player")) {
                    if (!flg) {
                        flg = true;
                        GameObject blood = (GameObject)Instantiate(Blood, hit1.point, Quaternion.identity);
                        // Tilting the effect's forward down by 0.6 of up angles it below the
                        // bullet's path.
                        blood.transform.forward = transform.forward - Vector3.up * 0.6f;
                        Destroy(blood, DecayDuration);
                    }
                }
            }
        }
        Debug.Log("Time Scale " + Time.timeScale);
    }

    void OnDestroy() {
        Debug.Log("Destroy");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Speed steps from the inspector value to 40 after 0.1 s and to 60 after 0.9 s, all in scaled
    /// time.
    /// </summary>
    IEnumerator WaitForSpeed() {
        yield return new WaitForSeconds(0.1f);
        speed = 40;
        yield return new WaitForSeconds(0.8f);
        speed = 60f;
    }
    IEnumerator WaitForRay() {
        yield return new WaitForSeconds(0.5f);
        flg1 = true;
    }
    void OnCollisionEnter(Collision col) {
        Debug.Log(col.collider.name);
        if (col.collider.CompareTag("Player")) {
            // Raises the slowdown from 0.1 to 0.3 for the death animation.
            Time.timeScale = 0.3f;
            if (value == 0) {
                col.collider.gameObject.transform.GetChild(0).GetChild(4).gameObject.GetComponent<Animation>().Play("death1");
            } else if (value == 1) {
                col.collider.gameObject.transform.GetChild(0).GetChild(4).gameObject.GetComponent<Animation>().Play("death2");
            } else {
                col.collider.gameObject.transform.GetChild(0).GetChild(4).gameObject.GetComponent<Animation>().Play("death");

            }

            // Being kinematic with position and rotation frozen keeps the bullet stuck at the hit
            // point.
            GetComponent<Rigidbody>().isKinematic = true;
            transform.GetChild(1).gameObject.SetActive(false);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            StartCoroutine(WaitForBullet(col.collider.gameObject.transform.GetChild(0).GetChild(5).gameObject));
            speed = 0;
        }

    }
    /// <summary>
    /// The first second runs at 0.3 time scale, about 3.3 real seconds; normal time then resumes
    /// for the last 2 seconds.
    /// </summary>
    IEnumerator WaitForBullet(GameObject col) {
        yield return new WaitForSeconds(1);
        this.transform.GetChild(0).gameObject.SetActive(false);
        col.SetActive(true);
        Time.timeScale = 1;
        yield return new WaitForSeconds(2);
        GlobalGameHandler.LevelOverFlag = true;
        Destroy(this.gameObject);
    }
}
