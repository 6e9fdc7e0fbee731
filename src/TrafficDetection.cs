using UnityEngine;

public class TrafficDetection : MonoBehaviour
{

	public float TrafficHealth;
	public GameObject Fire;
	// Use this for initialization
	void Start () {
		// Health resets to 100 on start, replacing any Inspector value.
		TrafficHealth = 100f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
