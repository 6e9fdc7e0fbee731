/*
 * Moves a player bullet straight ahead and resolves its first collision. Enemies take fixed damage
 * and spawn spark and explosion effects; traffic vehicles lose health and are stopped and retagged
 * at zero; already dead objects only spark. The bullet destroys itself after any collision, or
 * after five seconds if it hits nothing.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour
{
    public float movementSpeed = 10f;
    public GameObject spark, explosion;

    void Start()
    {
        Destroy(this.gameObject, 5);
    }

    void Update()
    {
        // Speed is in units per second; at the default 10, the bullet covers 50 units over its
        // five-second life.
        transform.position += transform.forward * Time.deltaTime * movementSpeed;

    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Player Bullet" + col.collider.tag);

        if (col.collider.tag == "Enemy")
        {
            ContactPoint contact = col.contacts[0];

            // Effects are placed at the first contact point and turned so their up axis follows
            // the surface normal.
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 position = contact.point;

            GameObject sparks = Instantiate(spark, position, rotation) as GameObject;
            GameObject explosii = Instantiate(explosion, position, rotation) as GameObject;
            Destroy(explosii.gameObject, 2);
            Destroy(sparks.gameObject, 2);

            // Damage is 25 on levels 0 and 1 and 40 on any other level; health at or below 25 is
            // set to 0 and OnFire is called instead. On level 3, health 60 drops to 20, and the
            // next hit sets it to 0 and calls OnFire.
            if (GlobalGameHandler.LevelNo == 0)
            {
                if (col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue <= 25)
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue = 0;
                    col.collider.gameObject.GetComponent<EnemyHealthController>().OnFire();
                }
                else
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue -= 25;
                }
            }
            else if (GlobalGameHandler.LevelNo == 1)
            {
                if (col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue <= 25)
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue = 0;
                    col.collider.gameObject.GetComponent<EnemyHealthController>().OnFire();
                }
                else
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue -= 25;
                }
            }
            else
            {
                if (col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue <= 25)
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue = 0;
                    col.collider.gameObject.GetComponent<EnemyHealthController>().OnFire();
                }
                else
                {
                    col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue -= 40;
                }
            }
        }
        else if (col.collider.tag == "TrafficVehicals")
        {
            // The try blocks drop any exception, such as the one raised for a vehicle without
            // TrafficDetection.
            try
            {
                // A hit at exactly 20 health kills the vehicle, and any other value loses 20, so
                // 60 takes three hits: 40, 20, then 0. Removing the movement components and
                // retagging as Dead sends later bullets to the spark-only branch.
                if (col.collider.gameObject.GetComponent<TrafficDetection>().TrafficHealth == 20)
                {
                    col.collider.gameObject.GetComponent<TrafficDetection>().TrafficHealth = 0;
                    Destroy(col.collider.gameObject.GetComponent<hoMove>());
                    Destroy(col.collider.gameObject.GetComponent<TyerRotation>());
                    col.collider.gameObject.transform.tag = "Dead";
                    try
                    {
                        col.collider.gameObject.GetComponent<TrafficDetection>().Fire.SetActive(true);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    col.collider.gameObject.GetComponent<TrafficDetection>().TrafficHealth = col.collider.gameObject.GetComponent<TrafficDetection>().TrafficHealth - 20;
                }
            }
            catch
            {

            }
        }
        else if (col.collider.tag == "Dead")
        {
            ContactPoint contact = col.contacts[0];

            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 position = contact.point;

            GameObject sparks = Instantiate(spark, position, rotation) as GameObject;
        }


        Destroy(this.gameObject);
    }
}
