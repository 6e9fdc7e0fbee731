/*
 * Hides every next-parking object at start. When the Player enters this trigger, it hides this
 * pickup and its map marker, moves the player to its first child, and shows the parking picked by
 * GlobalGameHandler.PizzaNo.
 */
using UnityEngine;

public class BikeDetection : MonoBehaviour
{

	public GameObject[] nextParking;
	// Use this for initialization
	void Start ()
	{
		foreach (GameObject g in nextParking) {
			g.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player") {
			GetComponent<MeshRenderer> ().enabled = false;
			GetComponent<SphereCollider> ().enabled = false;
			// This needs at least one child transform, which acts as the spot where the player is
			// placed.
			col.gameObject.transform.position = transform.GetChild (0).transform.position;
			GetComponent<MapMarker>().enabled=false;
			// PizzaNo must be a valid index into nextParking, or this throws.
			nextParking [GlobalGameHandler.PizzaNo].SetActive (true);
			Debug.Log("Bike Detect");
		}
	}
}
