/*
 * While a collider named "Main Player" stays in this trigger, the script records this car as the
 * static CarObject and shows the shared car button. When that collider leaves, it hides the button
 * again.
 */
using UnityEngine;

public class CarTakeCollisionDetection : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider hit)
    {
        if(hit.name=="Main Player")
        {
            BuutonFunctionHandler.CarObject = this.gameObject;
            // This depends on BuutonFunctionHandler.Awake having already filled carButton.
            BuutonFunctionHandler.carButton.SetActive(true);
           
        }
    }

    void OnTriggerExit(Collider hit)
    {
        if (hit.name == "Main Player")
        {
            BuutonFunctionHandler.carButton.SetActive(false);
        }
    }
}
