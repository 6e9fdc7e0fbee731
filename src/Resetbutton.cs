/*
 * Lifts the first car in Players whose Rigidbody is not kinematic by three units, pushes it upward
 * and levels its rotation to this object's yaw.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Resetbutton : MonoBehaviour
{
    private float resetTime;
    private GameObject MRigbody;
    public Button btn;

    public GameObject[] Players;

    int carno;
    public  Resetbutton()
    {

    }
    private void Start()
    {
        
    }

    void Update()
    {
    }
    public void ResetCar()
    {
        for (int i = 0; i < Players.Length ; i++)
        {
            if (!Players[i].GetComponent<Rigidbody>().isKinematic)
            {
                // If every Rigidbody is kinematic, carno keeps its previous value, starting at 0,
                // so that car is reset again.
                carno = i;
                Debug.Log("Reset Button" + i.ToString());
                break;
            }
        }
        MRigbody = Players[carno];
        Debug.Log("Reset Button " + MRigbody.name.ToString());
        MRigbody.transform.position = new Vector3(MRigbody.transform.position.x, MRigbody.transform.position.y + 3f, MRigbody.transform.position.z);
        MRigbody.GetComponent<Rigidbody>().AddForce(Vector3.up * 500000);
        // Only yaw comes from this button's own transform; pitch and roll become zero, which
        // rights a tipped car.
        MRigbody.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, this.transform.eulerAngles.y, 0));
    }

    IEnumerator RestButtonCorutine()
    {
        yield return new WaitForSeconds(2f);
        btn.interactable = true;
    }
}
