/*
 * On a collision, lowers GlobalGameHandler.damage_player by 2 for a TrafficVehicals collider up to
 * level 3 and by 4 after that, and makes a StreetLight's Rigidbody, if it has one, non-kinematic
 * so physics can move it.
 */
using UnityEngine;

public class bikeDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision col)
	{

		Debug.Log ("Bike Detection  " + col.collider.tag);

		if (col.collider.tag == "TrafficVehicals") 
		{
			if(GlobalGameHandler.LevelNo <= 3)
			{
				GlobalGameHandler.damage_player -= 2;
			}
			else
				GlobalGameHandler.damage_player -= 4;
		}

		if (col.collider.tag == "StreetLight") {
			if(col.collider.GetComponent<Rigidbody>()){
			col.collider.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}
}
