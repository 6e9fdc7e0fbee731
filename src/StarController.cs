/*
 * Watches its first child. Once that child goes inactive, it waits six seconds, reactivates it and
 * negates the object's y position. isStar keeps the wait from being started twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class StarController : MonoBehaviour
{
    bool isStar;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!transform.GetChild(0).gameObject.activeSelf && !isStar)
        {
            isStar = true;
            StartCoroutine(StarWait());
        }
    }

    IEnumerator StarWait()
    {
        
        yield return new WaitForSeconds(6);
        transform.GetChild(0).gameObject.SetActive(true);
        // A y of 3 becomes -3, then back to 3 next cycle.
        transform.position= new Vector3(transform.position.x, -transform.position.y, transform.position.z);
        isStar = false;
    }
}
