using UnityEngine;
using UnityEngine.AI;

public class RunOnHitByPlayer : MonoBehaviour
{
	public GameObject civillianDestination;
	NavMeshAgent agent;
	hoMove hoMoveScriptReference;

	/// <summary>
	/// Fetched in Awake so it is set before any trigger can fire.
	/// </summary>
	void Awake()
	{
		hoMoveScriptReference = GetComponent<hoMove> ();
	}

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		agent.enabled = true;
		agent.destination = civillianDestination.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
			Debug.Log ("Distance = " + agent.remainingDistance);
		// The civilian is removed once its path is ready and it is within 2 units of its destination.
		if (!agent.pathPending && agent.remainingDistance <= 2f && agent.remainingDistance>=0f) {
			Destroy (this.gameObject);
		}
	}


	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("PlayerKick"))
		{
			// A kick stops the hoMove path and switches to running.
			hoMoveScriptReference.Stop ();
			GetComponent<Animator> ().Play ("Run");
			GetComponent<RunOnHitByPlayer>().enabled = true;
		}
	}
}
