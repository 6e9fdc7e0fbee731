/*
 * Applies kick damage to this enemy when a PlayerKick collider hits it. It then keeps the enemy
 * immune and kinematic for two seconds until the coroutine releases it.
 */
using System.Collections;
using UnityEngine;

public class HitPoliceByPlayer : MonoBehaviour
{
	bool NextKick=false;
	bool health=false;

	IEnumerator waitForNextKickPower()
	{
		yield return new WaitForSeconds (2f);
		GetComponent<Rigidbody> ().isKinematic = false;
		health = false;
	}
	void OnCollisionEnter(Collision hit)
	{
			// health acts as the cooldown flag: it is true from a hit until waitForNextKickPower
			// clears it, which blocks repeated damage.
			if (hit.transform.tag=="PlayerKick" && health==false)
			{
				if (GlobalGameHandler.LevelNo == 0) {
					this.transform.GetComponent<EnemyHealthController> ().healthValue -= 35f;
				} else {
					this.transform.GetComponent<EnemyHealthController> ().healthValue -= 25f;
				}
				GetComponent<Animator> ().Play ("big_hit_to_head");
				health = true;
				GetComponent<Rigidbody> ().isKinematic = true;
				StartCoroutine (waitForNextKickPower ());
			}
	}
}
