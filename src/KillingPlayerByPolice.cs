/*
 * Holds a police chaser idle at first. After 4 seconds its MapMarker is enabled, and after 15
 * seconds its NavMeshAgent and AudioSource start and the chase begins. Once active, Update
 * retargets the agent every frame, offset by beforeDistanceStop, to
 * BuutonFunctionHandler.CarObject when it is set, or else to mainPlayer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class KillingPlayerByPolice : MonoBehaviour
{
	public Vector3 beforeDistanceStop;
	public Transform mainPlayer;

	bool policeActive=false;

	NavMeshAgent agent;

	// Use this for initialization
	void Start () {

		agent = GetComponent<NavMeshAgent> ();

		StartCoroutine (policeWait());

		StartCoroutine (waitDestroyBanner ());
	}
	
	// Update is called once per frame
	void Update () {
		// The policeActive guard is needed because the agent is only enabled inside policeWait.
		if (policeActive == true) {

			if (BuutonFunctionHandler.CarObject !=null) {
				GetComponent<NavMeshAgent> ().destination = BuutonFunctionHandler.CarObject.transform.position+beforeDistanceStop;
			} else {
				GetComponent<NavMeshAgent> ().destination = mainPlayer.transform.position+beforeDistanceStop;
			}
		}
	}



	IEnumerator waitDestroyBanner()
	{
		yield return new WaitForSeconds (4f);
		GetComponent<MapMarker> ().enabled = true;
	}

	IEnumerator policeWait()
	{
		yield return new WaitForSeconds (15f);

		GetComponent<NavMeshAgent> ().enabled = true;
		policeActive = true;
		GetComponent<AudioSource> ().Play ();

	}
}
