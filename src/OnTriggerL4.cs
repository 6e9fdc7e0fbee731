/*
 * Reports trigger occupancy in isTrigger: it is set on each stay callback, cleared when any
 * collider exits, then set again by the next stay of one still inside.
 */
using UnityEngine;
using System.Collections;

public class OnTriggerL4 : MonoBehaviour
{

    private bool isHit;
    public bool isTrigger;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
    }

    void OnTriggerStay(Collider col)
    {
        isTrigger = true;
    }
    void OnTriggerExit(Collider col)
    {
        isTrigger = false;
    }
    IEnumerator waitForWash()
    {
        yield return new WaitForSeconds(8);
    }
}
