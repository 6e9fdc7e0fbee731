/*
 * Loads the scene at build index 3 as soon as it starts.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{

    void Start()
    {
        Application.LoadLevel(3);
    }

    void Update()
    {

    }
}
