/*
 * Draws editor lines joining successive transforms in this hierarchy.
 */
using UnityEngine;

public class PathShow : MonoBehaviour
{

    public Transform[] AllPaths;
    public Color Cgizmoz;

    void OnDrawGizmos()
    {
        AllPaths = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < AllPaths.Length; i++)
        {
            // Index 0 is this transform itself, so drawing starts with the line from entry 1 to
            // entry 2.
            if (i > 1 && AllPaths[i] != transform)
            {
                int p = i - 1;
                Gizmos.DrawLine(AllPaths[p].position, AllPaths[i].position);
            }

        }
    }

}
