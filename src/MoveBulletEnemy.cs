/*
 * Moves an enemy-fired bullet forward and applies damage on first contact. Enemy-tagged targets
 * are damaged by name and weapon, and the shared player health by level band. The bullet is
 * removed on any collision or after four seconds.
 */
using UnityEngine;

public class MoveBulletEnemy : MonoBehaviour
{
    public float movementSpeed = 30f;
    public GameObject spark;

    void Start()
    {
        Destroy(this.gameObject, 4);
    }

    void Update()
    {
        transform.position += transform.forward * Time.deltaTime * movementSpeed;

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Enemy"))
        {
            // With pistolSelected false, every enemy loses 100. Otherwise only Police (50, plus a
            // hit animation), Optimus (10) and Civillian (100) take damage, and other names none.
            if (!GlobalGameHandler.pistolSelected)
            {
                col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 100;
            }
            else
            {
                if (col.gameObject.name == "Police")
                {
                    col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 50;
                    col.gameObject.GetComponent<Animator>().Play("big_hit_to_head");
                }
                else if (col.gameObject.name == "Optimus")
                {
                    col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 10;
                }
                else if (col.gameObject.name == "Civillian")
                {
                    col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 100;
                }
            }
            Destroy(this.gameObject);
            return;
        }
        else if (col.collider.gameObject.CompareTag("Player") && !BuutonFunctionHandler.playerLeaveCar || col.collider.gameObject.name == "Main Player")
        {
            // Reached for a Player-tagged object while playerLeaveCar is false, or for any object
            // named Main Player regardless, since && binds before ||. One spark is spawned per
            // contact point.
            foreach (ContactPoint con in col.contacts)
            {
                GameObject sparks = Instantiate(spark, con.point, Quaternion.identity) as GameObject;
            }

            Debug.Log("GlobalGameHandler.LevelNo = " + GlobalGameHandler.LevelNo);
            // Levels 0 to 2 cost 3 health, 3 to 5 cost 4, 6 to 8 cost 5, and any other level 25;
            // from 100 on level 4, one hit leaves 96.
            if (GlobalGameHandler.LevelNo == 0 || GlobalGameHandler.LevelNo == 1 || GlobalGameHandler.LevelNo == 2)
            {
                GlobalGameHandler.damage_player -= 3;
            }
            else if (GlobalGameHandler.LevelNo == 3 || GlobalGameHandler.LevelNo == 4 || GlobalGameHandler.LevelNo == 5)
            {
                GlobalGameHandler.damage_player -= 4;
            }
            else if (GlobalGameHandler.LevelNo == 6 || GlobalGameHandler.LevelNo == 7 || GlobalGameHandler.LevelNo == 8)
            {
                GlobalGameHandler.damage_player -= 5;
            }
            else
            {
                Debug.Log("In Else to demage :)");
                GlobalGameHandler.damage_player -= 25;
            }
            Destroy(this.gameObject);
        }

        if (!col.gameObject.CompareTag("Player") || !col.gameObject.CompareTag("Enemy"))
        {
            Destroy(this.gameObject);
        }

    }
}
