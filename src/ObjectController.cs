/*
 * On start, turns on each objToActivate entry, then turns off each objToDeactivate entry; an
 * object in both ends inactive.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour
{
    public GameObject[] objToActivate;
    public GameObject[] objToDeactivate;

    void Start()
    {

        foreach (GameObject o in objToActivate)
        {
            o.SetActive(true);
        }

        foreach (GameObject o in objToDeactivate)
        {
            o.SetActive(false);
        }
    }
}
