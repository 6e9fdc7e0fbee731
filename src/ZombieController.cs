/*
 * Chases PlayerManager.Target every frame and turns smoothly to face it on the horizontal plane.
 * It punches when within 2.2 units of its path end, at most once per three seconds, using the
 * WatiForPunching cooldown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class ZombieController : MonoBehaviour
{

	Vector3 deltaPos;

	bool isPunching;

	// Use this for initialization
	void Start () {
		StartCoroutine (WatiForPunching ());
	}
	
	// Update is called once per frame
	void Update () {

		try {
			if (GetComponent<NavMeshAgent> ().remainingDistance <= 2.2 && isPunching == true) {
				GetComponent<Animator> ().Play ("Punch");
				isPunching = false;
				StartCoroutine(WatiForPunching());
			}
		} catch {
			
		}

		GetComponent<NavMeshAgent> ().destination = PlayerManager.Target.transform.position;
		deltaPos = PlayerManager.Target.transform.position - transform.position;
		// Zeroing y limits the turn to yaw around the vertical axis, so the zombie does not tilt
		// when its height differs from the target's.
		deltaPos = new Vector3 (deltaPos.x, 0f, deltaPos.z);
		var rotation = Quaternion.LookRotation (deltaPos, transform.up);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 8);
	}

	IEnumerator WatiForPunching()
	{
		yield return new WaitForSeconds (3f);
		isPunching = true;
	}

}
