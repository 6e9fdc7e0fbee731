/*
 * Spins its object every frame around one local axis by speed degrees; only the first true flag,
 * checked in x, y, z order, applies.
 */
using UnityEngine;

public class RotationObject : MonoBehaviour {

    public bool xRotation;
    public bool yRotation;
    public bool zRotation;

    public float speed = 10f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (xRotation)
        {
            // The step is per frame, not scaled by deltaTime.
            transform.Rotate(speed, 0f, 0f);
        }
        else if (yRotation)
        {
            transform.Rotate(0, speed, 0f);
        }
        else if (zRotation)
        {
            transform.Rotate(0, 0f, speed);
        }
    }
}
