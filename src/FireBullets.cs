/*
 * Handles the fire button for the player held in PlayerManager.Target. The rifle path plays its
 * animation, spends one bullet and updates the bullet text. The pistol path plays its sound and
 * animation without counting bullets. Both paths then spawn a bullet at the player's second child.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireBullets : MonoBehaviour
{
    public GameObject playerBullet;
    private GunSwitch gunSwitch;
    private Animator targetAnimator;
    /// <summary>
    /// The Start caches must be filled before OnFireButtonDown runs, or the rifle path has no
    /// animator or GunSwitch.
    /// </summary>
    void Start()
    {
        gunSwitch = PlayerManager.Target.GetComponent<GunSwitch>();
        targetAnimator = PlayerManager.Target.GetComponent<Animator>();
    }
    public void OnFireButtonDown()
    {
        if (!GlobalGameHandler.pistolSelected)
        {
            targetAnimator.Play("Rifle Shooting");
            GlobalGameHandler.bulletCount = GlobalGameHandler.bulletCount - 1;
            gunSwitch.bulletNumberText.text = "Bullets " + GlobalGameHandler.bulletCount;
            PlayerManager.Target.GetComponent<AudioSource>().Play();
        }
        else
        {
            PlayerManager.Target.GetComponent<AudioSource>().Play();
            targetAnimator.Play("Pistol Shooting");
        }
        // The bullet is placed relative to child index 1 of the target, then detached so it moves
        // independently of the player.
        GameObject temp = Instantiate(playerBullet, PlayerManager.Target.transform.GetChild(1).transform);
        temp.transform.parent = null;
    }
}
