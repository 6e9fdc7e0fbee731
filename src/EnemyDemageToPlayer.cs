/*
 * Deals one point of player damage per punch contact and plays the hit animation. A two-second
 * lockout prevents repeated hits.
 */
using UnityEngine;
using System.Collections;

public class EnemyDemageToPlayer : MonoBehaviour
{

    /// <summary>
    /// While this is true a hit may land; it is cleared on a hit and restored after two seconds.
    /// </summary>
    bool punchDemageDoneOnce = true;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if(punchDemageDoneOnce)
            {
                punchDemageDoneOnce = false;
                // The global player damage counter is decremented, not incremented.
                GlobalGameHandler.damage_player--;
                col.GetComponent<Animator>().Play("big_hit_to_head");
                StartCoroutine(WatiForSeconds());
            }
        }
    }

    IEnumerator WatiForSeconds()
    {
        yield return new WaitForSeconds(2);
        punchDemageDoneOnce = true;
    }
}
