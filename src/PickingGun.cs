/*
 * Lets the player pick up a gun lying in the world. Entering its trigger as Main Player shows the
 * pickup button and records this object in GlobalGameHandler.lastGun. GunPicking then adds three
 * bullets and shows the switch button. Update forces the pistol whenever bullets run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickingGun : MonoBehaviour
{
	public GameObject gunPickUpButton;
	public GameObject gunSwitchButton;
	public GunSwitch gunSwitch;

	// Use this for initialization
	void Start () {
		
		gunSwitch = PlayerManager.Target.GetComponent<GunSwitch> ();
	}
	
	// Update is called once per frame
	void Update () {

		// This check runs every frame while the bullet count is zero or less, so the rifle cannot
		// stay shown without ammo.
		if (GlobalGameHandler.bulletCount <= 0) {
			gunSwitchButton.SetActive (false);
			gunSwitch.bulletNumberText.gameObject.SetActive (false);
			GlobalGameHandler.pistolSelected = true;
			gunSwitch.guns[0].SetActive(true);
			gunSwitch.guns[1].SetActive(false);
		}
	}



	void OnTriggerEnter(Collider col)
	{
		if (col.transform.name == "Main Player") {
			
			gunPickUpButton.SetActive (true);
			GlobalGameHandler.lastGun = this.gameObject;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.transform.name == "Main Player") {
			gunPickUpButton.SetActive (false);
		}
	}


	public void GunPicking()
	{
		GlobalGameHandler.bulletCount+=3;
		gunSwitch.bulletNumberText.text = "Bullets "+ GlobalGameHandler.bulletCount;
		gunPickUpButton.SetActive (false);
		gunSwitchButton.SetActive (true);
		// This destroys the gun whose trigger was entered last, which is not necessarily this one.
		Destroy (GlobalGameHandler.lastGun);
	}
}
