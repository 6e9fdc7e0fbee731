/*
 * Spawns the spark prefab, unrotated, where this object touches anything tagged Boundary.
 */
using UnityEngine;

public class boundaryEect : MonoBehaviour
{
    public GameObject spark;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Boundary")
        {
            
                Debug.Log("in if");
                // Only the first contact point is used, even when the collision reports several.
                ContactPoint contact = col.contacts[0];
                Vector3 pos = contact.point;
                Instantiate(spark, pos, Quaternion.identity);
        }

    }
}
