/*
 * Drives a chain of waypoints one at a time. Awake resets the shared count, hides the Cars and, on
 * level 2, reskins the player. Start leaves only the first waypoint's collider on and marks it
 * with Mat2. Each Level2Fun call hides the current waypoint and arms the next.
 */
using UnityEngine;

public class Level2controller : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can read how many waypoints were reached; Awake resets it to zero on
    /// each scene load.
    /// </summary>
    public static int WayCount;
    public GameObject[] Waypoints;
    public GameObject[] Cars;
    public Material Mat1, Mat2;
    public Material DogDust;

    private GameObject Player;
    private int WayPointCount;
    private int TotalWayPoints;

    void Awake()
    {

        WayCount = 0;
        Debug.Log("Change Texture" + GlobalGameHandler.LevelNo);



        Player = GameObject.FindWithTag("Player").gameObject;



        Debug.Log("Change Texture" + GlobalGameHandler.LevelNo);
        if (GlobalGameHandler.LevelNo == 2)
        {
            Debug.Log("Change Texture" + GlobalGameHandler.LevelNo);
            Player.transform.Find("polySurface1").GetComponent<SkinnedMeshRenderer>().material = DogDust;
            Debug.Log("Change Texture");
        }

        foreach (GameObject car in Cars)
        {
            car.SetActive(false);
        }
    }

    void Start()
    {

        WayPointCount = 0;
        TotalWayPoints = Waypoints.Length;

        foreach (GameObject way in Waypoints)
        {
            way.GetComponent<SphereCollider>().enabled = false;
            way.GetComponent<MeshRenderer>().material = Mat1;
        }
        // Requires at least one entry in Waypoints, or this index throws.
        Waypoints[WayPointCount].GetComponent<SphereCollider>().enabled = true;
        Waypoints[WayPointCount].GetComponent<MeshRenderer>().material = Mat2;

    }

    void Update()
    {

    }

    public void Level2Fun()
    {
        WayCount++;
        Waypoints[WayPointCount].SetActive(false);
        WayPointCount++;
        Debug.Log("WayPointCount " + WayPointCount);
        // With three waypoints, the third call brings WayPointCount to 3, so nothing further is
        // armed.
        if (WayPointCount < TotalWayPoints)
        {
            Waypoints[WayPointCount].GetComponent<SphereCollider>().enabled = true;
            Waypoints[WayPointCount].GetComponent<MeshRenderer>().material = Mat2;
        }
    }
}
