/*
 * Hands spawning back and forth between this object's PrefebGenerator and its parent's on a fixed
 * period.
 */
using IndieGameStudio.MissionSystem;

using UnityEngine;

public class PrefebControl : MonoBehaviour
{
    public float GenerateTime;
    bool status;
    float init;

	// Use this for initialization
	void Start ()
    {
        init = GenerateTime;
	}
	
	// Update is called once per frame
	void Update ()
    {
        GenerateTime -= Time.deltaTime;
        // With GenerateTime 10, after 10 s this object's generator is enabled and the parent's is
        // disabled; 10 s later they swap back.
        if (GenerateTime <= 0)
        {
            status = !status;
            if (status)
            {
                transform.parent.gameObject.GetComponent<PrefebGenerator>().enabled = false;
                gameObject.GetComponent<PrefebGenerator>().enabled = true;
            }
            else
            {
                transform.parent.gameObject.GetComponent<PrefebGenerator>().enabled = true;
                gameObject.GetComponent<PrefebGenerator>().enabled = false;
            }
            GenerateTime = init;
        }
	}


}
