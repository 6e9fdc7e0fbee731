// Stand-in for the path-movement package's mover: walks its object along the path points at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] points = new Transform[0];
    public float speed = 5;
    int next;
    bool paused, stopped;

    void Update()
    {
        if (paused || stopped || points.Length == 0)
            return;
        transform.position = Vector3.MoveTowards(transform.position, points[next].position, speed * Time.deltaTime);
        if (transform.position == points[next].position)
            next = (next + 1) % points.Length;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void Stop()
    {
        stopped = true;
    }
}
