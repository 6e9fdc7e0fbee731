using UnityEngine;

/// <summary>
/// Update only logs the magnitude of the impact vector.
/// </summary>
public class ImpactReciever : MonoBehaviour
{
	CharacterController character;
	float mass=3f;
	Vector3 impact =Vector3.zero;

	// Use this for initialization
	void Start () {
		character=GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log(impact.magnitude);
	}
}
