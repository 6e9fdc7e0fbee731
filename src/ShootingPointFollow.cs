using UnityEngine;

public class ShootingPointFollow : MonoBehaviour
{

	public Transform playerHoldingGun;
	float addedValue;


	void Start () {
		addedValue = this.transform.position.z - playerHoldingGun.transform.position.z;
	}

	// Update is called once per frame
	void Update () {
		// Keeps z at its starting offset from the gun holder. For example, z 5 and holder 3 stay
		// 2 apart.
		this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, playerHoldingGun.transform.position.z + addedValue);
	}
}
