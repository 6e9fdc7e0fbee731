using UnityEngine;

public class RaceController : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Play is called every frame; since the clip is already playing, this keeps "Run2" running
        // rather than restarting it.
        GetComponent<Animation>().Play("Run2");
    }
}
