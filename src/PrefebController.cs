using UnityEngine;

public class PrefebController : MonoBehaviour {

    public float speed = 0.5f;
    // Use this for initialization
    void Start()
    {
        // Each spawned item is destroyed after 25 seconds, whether or not it left the screen.
        Destroy(gameObject, 25f);
    }

    // Update is called once per frame
    void Update()
    {
        // speed changes by the right axis's vertical part each frame; when right is level, speed
        // stays constant.
        speed -= transform.right.y;
        transform.position -= transform.right * Time.deltaTime * speed;
    }
}
