/*
 * Police trigger that takes 10 from GlobalGameHandler.damage_player per contact while the parent's
 * NavMeshAgent is enabled, and shows the busted screen once that value reaches zero. Contact with
 * the player or an enemy makes the parent Rigidbody kinematic. Other contacts make it
 * non-kinematic, and a street light that has a Rigidbody is released as well.
 */
using UnityEngine;

public class playerDetection : MonoBehaviour
{
    public GameObject bustedText;
	public GameObject playerHealthBar;
	public RCCCarChange rccCarChange;

	GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Main Player");
	}



	void OnTriggerEnter(Collider col)
	{
			// Because && binds tighter than ||, the name match alone qualifies, while the Player
			// tag counts only when BuutonFunctionHandler.CarObject is set. In both cases this
			// object must be tagged Police.
			if ((col.name == "Main Player" || col.tag=="Player" && BuutonFunctionHandler.CarObject!=null) && this.gameObject.CompareTag ("Police")) {
					if (transform.parent.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled == true) {
						GlobalGameHandler.damage_player -= 10f;
					}
					if (GlobalGameHandler.damage_player <= 0f) {
						bustedText.SetActive (true);
						playerHealthBar.SetActive (false);
						rccCarChange.DisableAllControls ();
						return;
				} else {
					this.gameObject.GetComponentInParent<Rigidbody> ().isKinematic = true;
					return;
				}
		} else if (col.tag == "Enemy") {
			this.gameObject.GetComponentInParent<Rigidbody> ().isKinematic = true;
			return;
		} else if (col.gameObject.tag == "StreetLight" && col.gameObject.GetComponent<Rigidbody>() != null) {
			col.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}
		// Reached when neither the player nor an enemy entered, so the parent body ends non-kinematic.
		this.gameObject.GetComponentInParent<Rigidbody> ().isKinematic = false;
	}
}
