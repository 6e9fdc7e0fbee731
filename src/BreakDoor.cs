/*
 * Turns a door into a physics body when an object tagged "PlayerKick" first hits it. The first hit
 * hides the guide arrow, switches off the box collider and gives the Rigidbody an impulse. Unless
 * this object is tagged "Main Door", it also starts the linked civilian running. Eight seconds
 * after that hit, a coroutine sets the global level success flag.
 */
using UnityEngine;
using System.Collections;

public class BreakDoor : MonoBehaviour {

    public float pushForce;
    public Vector3 directionOfForce;
    public GameObject civillian;
    public GameObject arrow;

    /// <summary>
    /// Set on the first kick so that later collisions do not repeat the push or start another
    /// success timer.
    /// </summary>
    bool isCollide;

    IEnumerator waitforSeconds()
    {
        yield return new WaitForSeconds(8);
        GlobalGameHandler.LevelSuccessFlag = true;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PlayerKick")
        {
            if (!isCollide)
            {
                // If the arrow cannot be hidden, a message is printed and the door still breaks.
                try
                {
                    arrow.SetActive(false);
                }
                catch
                {
                    print("Arrow missing");
                }
                
                isCollide = true;
                StartCoroutine(waitforSeconds());


                // With the box collider disabled, this collider raises no further kick collisions.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                GetComponent<Rigidbody>().isKinematic = false;


                // The impulse is directionOfForce scaled by pushForce, so (0,0,1) with a pushForce
                // of 5 adds 5 units of momentum along z in one step.
                GetComponent<Rigidbody>().AddForce(directionOfForce * pushForce, ForceMode.Impulse);
                try
                {
                    // The "Main Door" tag skips the civilian; any failure while enabling the
                    // civilian is caught and printed.
                    if (gameObject.tag != "Main Door")
                    {
                        civillian.GetComponent<CivilianRunToDestination>().enabled = true;
                        civillian.GetComponent<Animator>().Play("Run");
                    }
                }
                catch
                {
                    print("No Civillian");
                }
               

            }
        }
    }
}
