/*
 * Spins every tyers transform each frame about one local axis, the first of xRotation, yRotation
 * or zRotation that is set: x by speed degrees per frame, y and z by speed degrees per second.
 */
using UnityEngine;

public class TyerRotation : MonoBehaviour {

	public Transform []tyers;

	public bool xRotation;
	public bool yRotation;
	public bool zRotation;

	public float speed=10;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if (xRotation) {
			foreach (Transform t in tyers)
				t.Rotate (speed, 0, 0);
		} 
		else if (yRotation) {
			foreach (Transform t in tyers)
				t.Rotate (0, speed * Time.deltaTime, 0);
		} 
		else if (zRotation) {
			foreach (Transform t in tyers)
				t.Rotate (0, 0, speed * Time.deltaTime);
		}
	}
}
