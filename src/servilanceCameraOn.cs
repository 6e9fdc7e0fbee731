/*
 * If this camera object starts active, it hides the game UI for 8 seconds, then deactivates itself
 * and restores the UI.
 */
using System.Collections;
using UnityEngine;

public class servilanceCameraOn : MonoBehaviour
{
	public GameObject gameUI;
	// Use this for initialization
	void Start () {
		if (this.gameObject.activeSelf == true) {
			gameUI.SetActive (false);
			StartCoroutine (waitForSecond ());
		}
	}
	
	IEnumerator waitForSecond()
	{

		yield return new WaitForSeconds (8f);
		gameObject.SetActive (false);
		gameUI.SetActive (true);


	}
}
