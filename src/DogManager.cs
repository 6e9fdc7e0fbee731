/*
 * Drives a dog character through its CharacterController and Animation using delayed coroutines.
 * One applies a single jump step, JumpWait (started by DogDown) ends a jump and restores the
 * hurdle colliders, KillZombie plays a zombie's death, and Waitsucces pauses the game. Jump and
 * isattackingAnimation are static, so every DogManager reads and writes the same value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class DogManager : MonoBehaviour
{
	public AudioClip bark;
	/// <summary>
	/// Horizontal speed, downward acceleration and upward launch speed, in units per second, used
	/// by both jump coroutines.
	/// </summary>
	public float speed = 6.0F;
	public float gravity = 20.0F;
	public float jumpSpeed = 8.0F;
	public float offSetRayOrigin;
	private RaycastHit hit;
	public GameObject DogAttack;
	public bool isAttacking;
	bool check;
	public int count;
	public bool isClick;
	public Slider ParkSlider;
	public GameObject PSlider;

	/// <summary>
	/// Shared by all instances. JumpWait sets it to false 0.7 seconds after DogDown is called.
	/// </summary>
	public static bool Jump;

	public GameObject[] Hurdles;

	private Transform mySelf;
	private bool onceAnimation;
	/// <summary>
	/// Rebuilt from scratch in each jump coroutine, so no velocity carries over between jumps.
	/// </summary>
	private Vector3 MoveDir = Vector3.zero;
	public static bool isattackingAnimation=false;

	void Awake ()
	{

	}


	// Use this for initialization
	void Start ()
	{

	}




	// Update is called once per frame

	void Update ()
	{

	}

	IEnumerator Waiting ()
	{
		// Input is read after the 0.2 second delay, so the direction comes from the axes at that
		// moment, not from when the coroutine started.
		yield return new WaitForSeconds (0.2f);
		CharacterController controller = GetComponent<CharacterController> ();
		// If the controller is not grounded when the delay ends, nothing happens.
		if (controller.isGrounded) {
			MoveDir = new Vector3 (Input.GetAxis ("Horizontal"), 0.0f, Input.GetAxis ("Vertical"));
			MoveDir = transform.TransformDirection (MoveDir);
			MoveDir *= speed;
			
			MoveDir.y = jumpSpeed;
	
			// Gravity is taken off for only this one frame. With jumpSpeed 8, gravity 20 and a
			// deltaTime of 0.02 s, vertical speed is 8 - 0.4 = 7.6.
			MoveDir.y -= gravity * Time.deltaTime;

			// Move is called only once, so the dog travels a single frame's step. At 7.6 up and
			// 0.02 s, that is 0.152 units upward.
			controller.Move (MoveDir * Time.deltaTime);
		}
			
	}

	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		Debug.Log (hit.collider.gameObject.name);

	}

	void OnTriggerEnter (Collider col)
	{
		


	}

	void OnTriggerStay (Collider col)
	{


		
	}

	void OnTriggerExit (Collider col)
	{
	

		
	}

	public void DogAttackZombie ()
	{
		
	}

	public void AttackZombie ()
	{
		
	}

	public void DogDown ()
	{
		StartCoroutine (JumpWait());
	}

	public void EatingFood ()
	{
		
	}

	public void EatingFoodRelease ()
	{
		
	}

	void AttackZombie2 ()
	{
		transform.GetComponent<Animation> ().CrossFade ("idel", 0.2f);
		isAttacking = false;
	}

	IEnumerator Delay (float t)
	{
		// The slider is hidden before the wait, so it vanishes at once. The coroutine then ends
		// after t + 5 seconds with no further action.
		PSlider.SetActive(false);
		yield return new WaitForSeconds (t + 5f);
	}

	IEnumerator KillZombie (float t,GameObject hitObj)
	{
		// The zombie starts dying one second later than t.
		yield return new WaitForSeconds (t + 1f);
		// WrapMode.Once makes Death2 play through a single time instead of looping.
		hitObj.GetComponent<Animation> ().wrapMode = WrapMode.Once;
		hitObj.GetComponent<Animation> ().CrossFade ("Death2", 0.2F);
		// hitObj must have at least one child, which is hidden here.
		hitObj.transform.GetChild(0).gameObject.SetActive(false);
		transform.GetComponent<Animation> ().CrossFade ("Idel", 0.2f);
		// Clears the shared static flag, so every instance sees the attack as finished.
		DogManager.isattackingAnimation=false;
	}
	IEnumerator JumpWait ()
	{
		yield return new WaitForSeconds (.7f);
		Jump = false;

		// Every hurdle must carry a BoxCollider, or GetComponent returns null and this throws.
		foreach (GameObject g in Hurdles) {
			g.GetComponent<BoxCollider>().enabled=true;
		}

		// The CharacterController is turned back on only in the scene named level4.
		if (Application.loadedLevelName == "level4") {
			gameObject.GetComponent<CharacterController>().enabled=true;
		}
	}

	IEnumerator Waitsucces ()
	{
		yield return new WaitForSeconds (2f);
		// A timeScale of 0 also stops further WaitForSeconds waits until something restores it.
		Time.timeScale = 0;
	}

	IEnumerator WaitingForJump ()
	{
		yield return new WaitForSeconds (0.2f);
		// Same single grounded jump step as Waiting, also taken after 0.2 seconds.
		CharacterController controller = GetComponent<CharacterController> ();
		if (controller.isGrounded) {
			MoveDir = new Vector3 (Input.GetAxis ("Horizontal"), 0.0f, Input.GetAxis ("Vertical"));
			MoveDir = transform.TransformDirection (MoveDir);
			MoveDir *= speed;
			
			MoveDir.y = jumpSpeed;

			// With the same numbers vertical speed is 8 - 0.4 = 7.6, as in Waiting.
			MoveDir.y -= gravity * Time.deltaTime;
		
			controller.Move (MoveDir * Time.deltaTime);
		}
	}
}
