/*
 * Connects on-screen buttons to gameplay. The drive buttons set static forward and backward flags
 * while held. Pausing freezes time, slides the pause panel in, turns off the player's Indicator
 * and RadarSystem and pauses its audio, and resuming reverses each of these. Escape switches
 * between the two states.
 */
using UnityEngine;

public class GUIController : MonoBehaviour
{
		private PlayerControl playerControl;
		public static bool forwardButtonFlag;
		public static bool backwardButtonFlag;
		public GameObject gamePlayPanel;

		bool pauseButtonFlag;
		void Start()
		{
			playerControl = GameObject.Find ("Player").GetComponent<PlayerControl> ();

		}
		

		public void MissleButtonPress()
		{
		}
		public void BulletButtonPress()
		{
		}
		public void GuideMissileButtonPress()
		{
		}
		public void ForwardButtonPress()
		{
			forwardButtonFlag = true;
		}
		public void ForwardButtonReleased()
		{
			forwardButtonFlag = false;
		}
		public void BackwardButtonPress()
		{
			backwardButtonFlag = true;
		}
		public void BackwardButtonReleased()
		{
			backwardButtonFlag = false;
		}

		public void PauseButtonPress()
		{
			pauseButtonFlag = true;
            // Pauses only while time is running, so repeated presses do nothing.
            if (Time.timeScale != 0f)
            {
                gamePlayPanel.SetActive(false);

                // A SpringPanel target at the origin slides the pause panel into view; resuming
                // sends it up to y 1000.
                GameObject.Find("UI Root/Camera/Pause").GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
                GameObject.Find("UI Root/Camera/Pause").GetComponent<SpringPanel>().enabled = true;
				GameObject.Find("Player").GetComponent<Indicator>().enabled = false;
				GameObject.Find("Player").GetComponent<RadarSystem>().enabled = false;
				Time.timeScale = 0;
				GameObject.Find("Player").GetComponent<AudioSource>().Pause();
			}
		}
		public void PressedResumePause()
		{
			pauseButtonFlag = false;
			Time.timeScale = 1;
			gamePlayPanel.SetActive(true);
			GameObject.Find("Pause").GetComponent<SpringPanel>().target = new Vector3(0, 1000, 0);
			GameObject.Find("Pause").GetComponent<SpringPanel>().enabled = true;
			GameObject.Find("Player").GetComponent<Indicator>().enabled = true;
			GameObject.Find("Player").GetComponent<RadarSystem>().enabled = true;
			GameObject.Find("Player").GetComponent<AudioSource>().Play();

		}

		// Update is called once per frame
		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape pauses only while time runs above half speed with no pause set, and
				// resumes only at exactly zero with the flag set; at a time scale of 0.3, for
				// example, it does nothing.
				if (Time.timeScale > 0.5 && !pauseButtonFlag)
					PauseButtonPress();
				else if (Time.timeScale == 0 && pauseButtonFlag)
					PressedResumePause();
			}
		}

}
