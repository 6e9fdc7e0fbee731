/*
 * Blinks lightt by flipping it active or inactive whenever the countdown runs out: first after
 * LightDuration seconds, then every 0.8 seconds.
 */
using UnityEngine;

public class LightContorl : MonoBehaviour
{
    public GameObject lightt;
    public float LightDuration = 1f;
    void Start()
    {
    }

    void Update()
    {
        // Skipped while the game is paused at zero time scale.
        if (Time.timeScale != 0f)
        {
            LightDuration -= Time.deltaTime;
            if (LightDuration <= 0)
            {
                LightDuration = 0.8f;
                if (lightt.activeSelf)
                {
                    lightt.SetActive(false);
                }
                else
                {
                    lightt.SetActive(true);
                }
            }
        }

    }
}
