using UnityEngine;

public class parking : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Car" || col.tag == "Bike")
        {
            // Hands the trigger on by turning on the parent's second child collider and turning
            // this one off.
            this.transform.parent.GetChild(1).GetComponent<BoxCollider>().enabled = true;
            this.GetComponent<BoxCollider>().enabled = false ;
        }
    }

  
}
