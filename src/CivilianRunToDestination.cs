using UnityEngine;
using UnityEngine.AI;

public class CivilianRunToDestination : MonoBehaviour
{
    public Transform civilliaDestination;

    NavMeshAgent civillian;



    // Use this for initialization
    void Start()
    {
        civillian = GetComponent<NavMeshAgent>();

        // The destination is read once, so later moves of the target are not followed.
        civillian.destination = civilliaDestination.position;
        GetComponent<Animator>().Play("Run");
    }

    // Update is called once per frame
    void Update()
    {

        //Destroy civillia if it reach the destination 

        if (GlobalGameHandler.LevelNo != 3)
        {
            // Only x is compared. With the destination at x = 10, the civilian is removed at x ≤
            // 13. Level 3 is exempt.
            if (civillian.transform.position.x <= civilliaDestination.transform.position.x + 3f)
                Destroy(gameObject);
        }

              


    }
}
