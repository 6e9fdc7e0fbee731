/*
 * Logs the tag of each object that collides with this object, with no other response.
 */
using UnityEngine;

public class KickController : MonoBehaviour
{
    public GameObject Sparks;
    public float kickForce = 100f;

    void Start()
    {


    }

    void Update()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("col.gameObject.tag  " + col.gameObject.tag);
    }
}
