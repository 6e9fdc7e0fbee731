using UnityEngine;

/// <summary>
/// Spawns one prefab at this position on every frame.
/// </summary>
public class EnvController : MonoBehaviour
{
    public GameObject prefeb;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Instantiate(prefeb, transform.position,Quaternion.identity);
    }
}
