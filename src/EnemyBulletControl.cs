/*
 * Flies an enemy bullet toward the spot where the player stood when the bullet spawned. After half
 * a second it starts casting a forward ray, and the first time that ray hits the Player it spawns
 * one blood effect. Touching a Robot-tagged collider lowers the shared damage_player by 5, and any
 * collision, or ten seconds of life, destroys the bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBulletControl : MonoBehaviour
{
    public float speed;
    public GameObject Blood;
    Vector3 point;
    Vector3 EnemyPos;
    public float chngPvt;
    public float length;
    public float DecayDuration;
    RaycastHit hit1;
    bool flg;
    bool flg1;
    void Awake()
    {

    }
    void Start()
    {
       
        // The target is read only once here, so the bullet flies to that fixed point rather than
        // following the player.
        EnemyPos = GameObject.Find("Player").transform.position;
        Destroy(gameObject,10);
        
        StartCoroutine(WaitForRay());

      
    }

    void FixedUpdate()
    {

    }
void Update()
{
        transform.position = Vector3.MoveTowards(transform.position, EnemyPos, speed * Time.deltaTime);
   
      Vector3 look = new Vector3(EnemyPos.x, (EnemyPos.y + 0.1f), EnemyPos.z);
     transform.LookAt(look);
  
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
    
     
        Debug.DrawRay(this.transform.position + this.transform.up * chngPvt, fwd * length, Color.yellow);
        // flg1 stays false for the first 0.5 seconds, so no ray hit counts until then, and flg
        // limits the blood to a single spawn per bullet.
        if (Physics.Raycast(transform.position + transform.up * chngPvt , fwd * length, out hit1, length)&&flg1)
        {
            Debug.Log("CHK tag " + hit1.collider.tag);
            if (hit1.collider.CompareTag("Player")&&!flg)
            {
                flg = true;
                GameObject tempBlood = Instantiate(Blood, hit1.point, Quaternion.identity) as GameObject;
                tempBlood.transform.forward = transform.forward - Vector3.up * 0.6f;
                Destroy(tempBlood, DecayDuration);
           
            }
          
        }
        Debug.Log("Time Scale " + Time.timeScale);
    }
    void OnDestroy()
    {
       
         
    }
    IEnumerator WaitForRay()
    {

        yield return new WaitForSeconds(0.5f);
     
        flg1 = true;
    }
    void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.collider.name);
        if (col.collider.CompareTag("Robot"))
        {
            GlobalGameHandler.damage_player -= 5;

        }
        Destroy(this.gameObject);

    }

}
