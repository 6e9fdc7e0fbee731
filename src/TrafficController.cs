/*
 * Pauses the parent vehicle's hoMove movement and TyerRotation while a Player, TrafficVehicals or
 * Enemy collider stays in this child trigger, and re-enables them two seconds after any collider
 * leaves; a parent tagged Dead is left alone. Direction is measured in world space, from the
 * parent to the other object.
 */
using UnityEngine;
using System.Collections;

public class TrafficController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision collision)
	{
	}

	void OnCollisionStay (Collision collision)
	{
	}

	void OnCollisionExit (Collision collision)
	{
	}

	void OnTriggerEnter(Collider col){
	
		if (transform.parent.tag == "Dead") {
			return;
		}

		Vector3 targetDir = (col.gameObject.transform.position - gameObject.transform.parent.position).normalized;

		if (Mathf.Abs (targetDir.z) < 0.05f) {
			if (targetDir.x > 0) { // Right
			} else if (targetDir.x < 0) { // Left
			}
		} else if (targetDir.z > 0) { // In Front
		} else if (targetDir.z < 0) { // At  Back
		}
	}

	void OnTriggerStay(Collider col){
		Vector3 targetDir = (col.gameObject.transform.position - gameObject.transform.parent.position).normalized; 

		if (Mathf.Abs (targetDir.z) < 0.05f) {
		} else if (targetDir.z > 0) { // In Front
			// A z of more than 0.05 counts as ahead. Traffic and enemies there are ignored, so
			// only a Player ahead stops this vehicle, while all three tags stop it from beside or
			// behind.
			if (col.gameObject.CompareTag("TrafficVehicals") || col.gameObject.CompareTag("Enemy")) {
				return;
			}
		} else if (targetDir.z < 0) { // At Back
		}
		
		if (transform.parent.tag == "Dead") {
			return;
		}

		if (col.gameObject.CompareTag("Player")|| col.gameObject.CompareTag("TrafficVehicals") || col.gameObject.CompareTag("Enemy")) {

			transform.parent.gameObject.GetComponent<hoMove>().enabled = false;
			transform.parent.gameObject.GetComponent<hoMove>().Pause ();

			transform.parent.gameObject.GetComponent<TyerRotation>().enabled = false;
		}
	}

	void OnTriggerExit(Collider col){

		if (transform.parent.tag == "Dead") {
			return;
		}

		StartCoroutine(WaitForTrafficStart());
	}

	/// <summary>
	/// Each exit starts its own timer, and if a tagged collider is still inside, the next
	/// OnTriggerStay pauses the vehicle again. The empty catch swallows any exception, such as one
	/// from a missing component.
	/// </summary>
	IEnumerator WaitForTrafficStart(){
		yield return new WaitForSeconds(2);

		try{
			transform.parent.gameObject.GetComponent<hoMove>().enabled = true;
			transform.parent.gameObject.GetComponent<hoMove>().Resume ();

			transform.parent.gameObject.GetComponent<TyerRotation>().enabled = true;
		}
		catch{
		}	
	
	}

}
