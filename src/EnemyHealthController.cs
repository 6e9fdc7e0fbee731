/*
 * Holds an enemy's health, starting from 100, and on the first frame it is at or below zero runs a
 * one-time death. The death tags the object Dead, adds 50 coins, shuts down the behaviours for its
 * kind (heli, car, or robot by name) and removes its map marker. It then lowers the shared level
 * target count and starts waitforLevel, which hides the health bar after 2 seconds and, 5 seconds
 * later, sets the level success flag once no targets remain. Cars also catch fire through OnFire,
 * and helicopters change their fire effects through waitfoRotate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public UnityEngine.UI.Image health;
    public float healthValue;
    public bool isHealthZero;
    public bool IsHeli;
    public bool isRobot;
    public bool IsCar;
    public GameObject policeGun;
    public GameObject[] fire;
    public  GameObject[] Nos;
    GameObject Sparks;
    void Start()
    {
        foreach (GameObject child in fire)
        {
            child.SetActive(false);
        }
        // Health always starts at 100 whatever the Inspector holds, which is the range the fill
        // calculation in Update expects.
        healthValue = 100f;
        
        
        if(gameObject.name == "Police")
        {
            health.fillAmount = 1;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.name == "Police"||gameObject.name == "Optimus")
        {
            // Maps health from 0..100 to the bar's 0..1 fill; for example, 35 health gives 0.35.
            health.fillAmount = healthValue * 0.01f;
        }
        // isHealthZero is set further down, so the death sequence runs once even though health
        // stays at or below zero afterwards.
        if (healthValue <= 0 && !isHealthZero)
        {
            Debug.Log("isRobot = " + isRobot);
           
            transform.tag = "Dead";
            // Adds 50 to the saved coin total; with no saved key GetInt gives 0, so the total
            // becomes 50.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50);
            if(IsHeli)
            {
                StartCoroutine(waitfoRotate());
            }
            else if(IsCar)
            {
                GetComponentInChildren<RotateTurret1>().enabled = false;
            }
            
            if(isRobot)
            {
                GetComponent<Animator>().Play("DeathBack");
                if(gameObject.transform.name == "Police")
                {
                    policeGun.transform.GetComponent<Collider>().enabled = true;
                    // The gun is detached and given a Rigidbody so it drops on its own when the
                    // body is destroyed after 8 seconds.
                    policeGun.transform.parent = null;
                    policeGun.AddComponent<Rigidbody>();
                }
                // The body stays until waitforLevel's success check, 7 seconds on, has run.
                Destroy(gameObject,8f);
                if (transform.name == "Zombie")
                {

                    GetComponent<ZombieController>().enabled = false;
                    GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;


                    
                }
                else if (transform.name == "Police" || transform.name == "Optimus")
                {
                    GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    
                    GetComponent<FindPlayer>().enabled = false;
                    GetComponent<RotateTurret1>().enabled = false;
                   
                }
                else if (transform.name == "Civillian")
                {
                    GetComponent<hoMove>().enabled = false;
                }
            }
            // Any exception from removing the marker is swallowed, so the rest of the death
            // sequence still runs.
            try
            {
                Destroy(GetComponent<MapMarker>());
            }
            catch
            {

            }
            // Each death takes one off LevelTargetCount here; a car also runs OnFire for its fire.
            GlobalGameHandler.LevelTargetCount--;
            isHealthZero = true;
            // isHealthZero was set on the line above, so only IsCar decides this branch.
            if (isHealthZero && IsCar)
            {
                OnFire();
            }
            StartCoroutine(waitforLevel());
        }
    }
    IEnumerator waitfoRotate()
    {
        yield return new WaitForSeconds(5f);
        // Needs at least three entries in fire: entry 2 turns on 5 seconds after death, and
        // entries 0 and 1 go out 8 seconds after that.
        fire[2].SetActive(true);
        yield return new WaitForSeconds(8f);
        fire[0].SetActive(false);
        fire[1].SetActive(false);

    }
    public void OnFire()
    {
        if(IsCar)
        {
            foreach (GameObject child in fire)
            {
                child.SetActive(true);
            }
            
            
          
            
            

            GetComponent<MeshRenderer>().materials[0].color = Color.grey;
          
            
            transform.tag = "Dead";
            try
            {
                // Needs a second child; if it is missing, the catch lets the rest of the car's
                // shutdown continue.
                transform.GetChild(1).gameObject.GetComponent<RotateTurret1>().enabled = false;
            }
            catch
            {

            }
            Destroy(GetComponent<hoMove>());
          
            Destroy(GetComponent<TyerRotation>());
        }
        
    }
    IEnumerator waitforLevel()
    {
        yield return new WaitForSeconds(2f);
        try
        {
            health.gameObject.transform.parent.gameObject.SetActive(false);
        }
        catch { }
        yield return new WaitForSeconds(5f);

        try
        {
            if (GetComponent<RotationObject>() != null)
             GetComponent<RotationObject>().enabled = false;
        }
        catch { }
        // LevelSuccessFlag is set once, and only when every target has been counted off.
        if (GlobalGameHandler.LevelTargetCount == 0 && !GlobalGameHandler.LevelSuccessFlag)
        {

            GlobalGameHandler.LevelSuccessFlag = true;
        }
            yield return new WaitForSeconds(1f);
    }
}
