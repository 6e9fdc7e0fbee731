/*
 * Stops an enemy vehicle's hoMove path movement and tyre rotation when it meets a Robot, Player or
 * EnemyCar collider, and restarts both on exit.
 */
using UnityEngine;

public class EnemyVehicalControls : MonoBehaviour
{
    public GameObject[] tyers;
    void Awake()
    {
        // The first four children are taken as the tyres, replacing any array set in the
        // Inspector; with fewer than four children, GetChild throws.
        tyers = new GameObject[4];
        for (int i = 0; i < 4; i++)
            tyers[i] = transform.GetChild(i).gameObject;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter1(Collider col)
    {
        if (col.tag=="Robot"||col.tag=="Player"||col.tag=="EnemyCar")
        {
            GetComponent<hoMove>().Pause();
            GetComponent<hoMove>().enabled = false;
            foreach (GameObject child in tyers)
            {
                child.GetComponent<RotationObject>().enabled = false;
            }
            

        }
    }
    public void OnTriggerStay(Collider col)
    {

    }
    public void OnTriggerExit1(Collider col)
    {
        Debug.Log("Exit");
        // The exit handler resumes movement for any collider, with no tag check.
        GetComponent<hoMove>().enabled = true;
        GetComponent<hoMove>().Resume();
        foreach (GameObject child in tyers)
        {
            child.GetComponent<RotationObject>().enabled = true;
        }
    }
    public void TyerControl()
    {
        foreach (GameObject child in tyers)
        {
            child.GetComponent<RotationObject>().enabled = false;
        }
    }
}
