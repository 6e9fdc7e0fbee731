/*
 * Reacts to the character controller touching objects tagged "EnemyKick" or "bullet". Each
 * accepted hit lowers GlobalGameHandler.damage_player by one, spawns sparks at the contact point,
 * and blocks further hits for half a second. FireSpecialAttack plays the Fire animation and spawns
 * specialAttack under firePosition one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO.IsolatedStorage;

public class RobotController : MonoBehaviour
{
    
    /// <summary>
    /// Static, so every instance shares it; it is true while the half-second cooldown runs.
    /// </summary>
    public static bool health;
    public GameObject specialAttack;
    public GameObject Sparks;
    public Transform firePosition;
    // Use this for initialization
    void Start()
    {
        health = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.transform.tag == "EnemyKick" || hit.collider.transform.tag == "bullet")
        {
            if (!health)
            {
                // The head-hit animation plays only if the counter is already 15 or below, because
                // this check runs before the decrement.
                if (GlobalGameHandler.damage_player <= 15)
            {
                GetComponent<Animator>().Play("big_hit_to_head");
            }
            GlobalGameHandler.damage_player-=1;
            health = true;
            GameObject spark = Instantiate(Sparks, hit.point, Quaternion.identity);
            StartCoroutine(waitForNextKickPower());
            }
        }
    }

    IEnumerator waitForNextKickPower()
    {

        yield return new WaitForSeconds(0.5f);
        health = false;
    }

    public void FireSpecialAttack()
    {
        GetComponent<Animator>().Play("Fire");
        StartCoroutine(waitForSeconds());

    }

    IEnumerator waitForSeconds()
    {
        yield return new WaitForSeconds(1);
        Instantiate(this.specialAttack, firePosition);

    }
}
