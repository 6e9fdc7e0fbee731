/*
 * Drives a slow-motion bullet toward a fixed hit point. Awake disables the enemy's CharterScript,
 * reads the target from the Robot's PlayerRayController and schedules this object's destruction,
 * then Start drops Time.timeScale to 0.1. Each frame the bullet moves toward that point, and after
 * a delay it raycasts ahead to spawn one blood effect. Hitting an EnemyChild freezes the bullet
 * and later reactivates a sibling object and restores normal time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlowMotionController : MonoBehaviour
{
    public float speed;
    public GameObject dummyPosition;
    public GameObject Blood;
    private Vector3 point;
    private Vector3 EnemyPos;
    public float chngPvt;
    public float length;
    public float DecayDuration;
    RaycastHit hit1;
    bool flg;
    bool flg1;
    void Awake()
    {
        GameObject.FindWithTag("Enemy").GetComponent<CharterScript>().enabled = false;
        EnemyPos = GameObject.FindWithTag("Enemy").transform.position;
        Destroy(this.gameObject, 10);
        dummyPosition = GameObject.Find("Robot");
        // Read once, so the bullet never retargets; only the look-at z below follows the enemy.
        point = dummyPosition.GetComponent<PlayerRayController>().GetHitPoint();
        StartCoroutine(WaitForSpeed());
    }
    void Start()
    {
        // WaitForSeconds uses scaled time, so at 0.1 the 0.5 s wait in WaitForRay lasts about 5
        // real seconds unless a collision changes the scale first.
        Time.timeScale = 0.1f;
        StartCoroutine(WaitForRay());
    }
    void FixedUpdate()
    {
    }
    // Update is called once per frame
    void Update()
    {
        EnemyPos = GameObject.FindWithTag("Enemy").transform.position;
        // speed starts at its Inspector value, then WaitForSpeed raises it to 20 and later to 60.
        transform.position = Vector3.MoveTowards(transform.position, point, speed * Time.deltaTime);
        Vector3 Targ = new Vector3(point.x, point.y, EnemyPos.z);
        transform.LookAt(Targ);
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.up * chngPvt, fwd * length, Color.yellow);

        // flg1 keeps this raycast off until WaitForRay finishes, and only an object with this
        // exact clone name runs it.
        if (gameObject.name == "AS_Bullet 1(Clone)" &&
            Physics.Raycast(transform.position + transform.up * chngPvt, fwd * length, out hit1, length) && flg1)
        {
            Debug.Log("CHK tag " + hit1.collider.tag);
            if (hit1.collider.CompareTag("EnemyChild"))
            {
                // flg limits each bullet to one blood effect.
                if (!flg)
                {
                    flg = true;
                    GameObject g = Instantiate(Blood, hit1.point, Quaternion.identity);
                    g.transform.forward = transform.forward - Vector3.up * 0.6f;
                    Destroy(g, DecayDuration);
                }
            }
        }
        Debug.Log("Time Scale " + Time.timeScale);
    }
    private void OnDestroy()
    {
        Debug.Log("Destroy");
        // A bullet that hit nothing still ends the slow motion.
        Time.timeScale = 1;
    }
    IEnumerator WaitForSpeed()
    {
        yield return new WaitForSeconds(0.1f);
        speed = 20;
        yield return new WaitForSeconds(0.8f);
        speed = 60;
    }
    private IEnumerator WaitForRay()
    {
        yield return new WaitForSeconds(0.5f);
        flg1 = true;
    }
    private IEnumerator WaitForEnmey(Collider col)
    {
        yield return new WaitForSeconds(2);
        col.gameObject.SetActive(false);
    }
    private void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.collider.name);
        if (col.collider.CompareTag("EnemyChild"))
        {
            Time.timeScale = 0.3f;
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            // GetChild(3) is the fourth child of the hit collider's parent and throws if it has
            // fewer children.
            StartCoroutine(WaitForBullet(col.collider.gameObject.transform.parent.GetChild(3).gameObject));
            speed = 0;
        }
    }
    private void HitBullet()
    {
        

    }
    private IEnumerator WaitForBullet(GameObject col)
    {
        yield return new WaitForSeconds(2);
        col.SetActive(true);
        Time.timeScale = 1;
        
    }
}
