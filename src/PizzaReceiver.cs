/*
 * A one-shot delivery point: when a Player-tagged object enters, it hides and disables itself and
 * its map marker, moves the player to its first child, and sets LevelSuccessFlag.
 */
using UnityEngine;

public class PizzaReceiver : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            col.gameObject.transform.position = transform.GetChild(0).transform.position;
            GetComponent<MapMarker>().enabled = false;
            GlobalGameHandler.LevelSuccessFlag = true;

            Debug.Log("Bike Detect");
        }
    }
}
