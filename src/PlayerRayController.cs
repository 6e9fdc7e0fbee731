/*
 * Casts a ray forward from the Player object every frame and reports what it finds, but only when
 * IsRobot is false. A hit on another object tagged Robot, Player or EnemyCar goes to
 * EnemyVehicalControls.OnTriggerEnter1, and any other hit or a miss goes to OnTriggerExit1.
 * isGroundedd is set only when the ray hits something tagged Ground.
 */
using UnityEngine;

public class PlayerRayController : MonoBehaviour
{
    Vector3 getHit;
    public Vector3 offsets;
    public  float chngPvt;
    public  float length;
    public GameObject Player;
    RaycastHit hit;
    Vector3 initialPosition;

    float Distance;
    public bool isGroundedd;
    public bool IsRobot;
    public static Vector3 enemyPosition;
    
    void Awake()
    {
        if (!IsRobot)
        {
            // Non-robot objects use their sixth child as the ray source, replacing any inspector
            // value.
            Player = transform.GetChild(5).gameObject;
        }

        initialPosition = transform.position;
        
    }

    void Start()
    {
    }

    void Update()
    {
        Vector3 vec = Player.transform.TransformDirection(Vector3.forward);
        // The ray starts chngPvt units along the Player's up axis and reaches length units, as drawn.
        Debug.DrawRay(Player.transform.position+ Player.transform.up * chngPvt, vec * length, Color.red);
        if (Physics.Raycast(Player.transform.position + Player.transform.up * chngPvt, vec * length, out hit, length))
        {
            getHit = hit.point;
            // The name comparison skips hits on any object that shares this object's name.
            if ((hit.collider.tag == "Robot" || (hit.collider.tag == "Player") || hit.collider.tag == "EnemyCar") && hit.transform.name != transform.name)  
            {
                if (!IsRobot)
                {
                    GetComponent<EnemyVehicalControls>().OnTriggerEnter1(hit.collider);
                }
            }
            else
            {
                if (!IsRobot)
                {
                    GetComponent<EnemyVehicalControls>().OnTriggerExit1(hit.collider);
                }
            }
            if (hit.collider.tag == "Ground")
            {
                isGroundedd = true;
            }
            else
            {
                isGroundedd = false;
            }
        }
        else
        {
            if (!IsRobot)
            {
                GetComponent<EnemyVehicalControls>().OnTriggerExit1(GetComponent<Collider>());
            }
            isGroundedd = false;
           
        }
    }

    public Vector3 GetHitPoint()
    {
        // Returns the last hit point; a miss leaves it unchanged.
        return getHit;
    }
}
