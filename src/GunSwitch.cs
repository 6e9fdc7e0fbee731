/*
 * Toggles the player between pistol and rifle: SelectGun flips a shared GlobalGameHandler flag,
 * then shows the matching gun, shows or hides the bullet count and sets the target's Animator
 * bools and idle state. Start caches that Animator from PlayerManager.Target, so Start must run
 * before SelectGun.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSwitch : MonoBehaviour
{


	public GameObject[] guns;
	public Text bulletNumberText;

	Animator targetAnimator;

	// Use this for initialization
	void Start () {
		Debug.Log("Target = " + PlayerManager.Target.name);
		targetAnimator = PlayerManager.Target.GetComponent<Animator>();
	}
	

	public void SelectGun()
	{

		GlobalGameHandler.pistolSelected = !GlobalGameHandler.pistolSelected;

			if (GlobalGameHandler.pistolSelected == true) {
				bulletNumberText.gameObject.SetActive (false);
				// Index 0 is the gun for the pistol state and index 1 the gun for the rifle state,
				// so guns needs at least two entries.
				guns[0].SetActive(true);
				guns[1].SetActive(false);
				Debug.Log ("Pistol =" + targetAnimator.GetBool ("Pistol"));
				Debug.Log("Rifle =" + targetAnimator.GetBool ("Rifle"));
				targetAnimator.SetBool ("Pistol", true);
				targetAnimator.SetBool ("Rifle", false);
				targetAnimator.Play ("Pistol Idle");
			}

			else {
				bulletNumberText.gameObject.SetActive (true);
				bulletNumberText.text = "" + GlobalGameHandler.bulletCount;
				guns [0].SetActive (false);
				guns [1].SetActive (true);
				targetAnimator.SetBool ("Pistol", false);
				targetAnimator.SetBool ("Rifle", true);
				targetAnimator.Play ("Rifle Idle");
			}
	}
}
