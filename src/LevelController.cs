/*
 * Deactivates every object in obj once when the scene starts.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public GameObject[] obj;

    void Start()
    {

        foreach (GameObject o in obj)
        {
            o.SetActive(false);
        }
    }

    void Update()
    {

    }
}
