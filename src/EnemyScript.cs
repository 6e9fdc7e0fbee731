/*
 * Pushes this rigidbody away from the point where a Robot-tagged collider touched it.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public float force = 50;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     void OnCollisionEnter(Collision c)
     {
       if(c.collider.gameObject.tag=="Robot")
        {
            Debug.Log("Hit Direction");
            Vector3 dir = c.contacts[0].point - transform.position;
            // Negating the normalized centre-to-contact vector points it away from the contact, so
            // force alone sets the push size.
            dir = -dir.normalized;
            GetComponent<Rigidbody>().AddForce(dir * force);
        }
     }
}
