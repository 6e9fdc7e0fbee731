using UnityEngine;
using UnityEngine.AI;

public class FindPlayer : MonoBehaviour
{

    private Vector3 deltaPos = Vector3.zero;
    NavMeshAgent agent;
    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.destination = PlayerManager.Target.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        agent.destination = PlayerManager.Target.transform.position;
        var lookAtPos = PlayerManager.Target.transform.position;
        deltaPos = lookAtPos - transform.position;
        // Dropping y keeps the enemy upright. If the player is straight overhead, the vector is
        // zero and LookRotation logs a warning.
        deltaPos = new Vector3(deltaPos.x, 0, deltaPos.z);
        Quaternion rotation = Quaternion.LookRotation(deltaPos, transform.up);

        // Smoothly rotate to look at player
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 8);
    }
}
