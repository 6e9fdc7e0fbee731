using UnityEngine;

public class LifeObject : MonoBehaviour
{

    void Start()
    {
        // Destroys this object two seconds after it spawns.
        Destroy(this.gameObject, 2);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
