using UnityEngine;

public class ShootingPointFollow : MonoBehaviour
{

	public Transform playerHoldingGun;
	float addedValue;


	// Update is called once per frame
	void Update () {
		// Pushes z by its own offset from the gun holder each frame. For example, z 5 and holder 3
		// give 7.
		this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z +(this.transform.position.z - playerHoldingGun.transform.position.z));
	}
}
