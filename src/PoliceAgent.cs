/*
 * Patrols a police agent back and forth along the z axis between initialPoint and destination,
 * heading toward destination first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class PoliceAgent : MonoBehaviour
{

	public Transform destination;
	public Transform initialPoint;

	bool initialPosition =false;

	// Use this for initialization
	void Start () {
	
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
	
		agent.destination = destination.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		// For example, with initialPoint at z 0 and destination at z 50, reaching z 50 sends the
		// agent back to z 0, and reaching z 0 sends it forward again. In between, the destination
		// is left unchanged.
		if (this.transform.position.z>=destination.transform.position.z)
		{
			GetComponent<NavMeshAgent> ().destination = initialPoint.transform.position;
		}
		else if (this.transform.position.z <=initialPoint.transform.position.z)
		{
			GetComponent<NavMeshAgent> ().destination = destination.transform.position;
				
		}
	}

	IEnumerator waitDestroyBanner()
	{
		yield return new WaitForSeconds (4f);
		GetComponent<MapMarker> ().enabled = true;
	}
}
