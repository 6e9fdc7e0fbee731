using UnityEngine;

public class TyerRotate : MonoBehaviour {

	public Transform []t;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Copies run from odd to even indices, so t needs at least eight entries.
		t[0].rotation = Quaternion.Euler(t[1].eulerAngles.y, 0f,0f);
		t[2].rotation = Quaternion.Euler(t[3].eulerAngles.y, 0f,0f);
		t[4].rotation = Quaternion.Euler(t[5].eulerAngles.y, 0f,0f);
		t[6].rotation = Quaternion.Euler(t[7].eulerAngles.y, 0f,0f);
	}
}
