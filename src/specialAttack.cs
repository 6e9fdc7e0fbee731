/*
 * Moves a projectile forward by speed each frame and destroys it after 5 seconds. On hitting an
 * Enemy it deals 30 damage and sets isAttackedDoneOnce when playerNo is 1 and isSpecialAttackNinja
 * is off; otherwise it deals 90. With playerNo 0, any collision destroys it.
 */
using UnityEngine;

public class specialAttack : MonoBehaviour
{

	public float speed;
	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Translate has no Time.deltaTime factor, so speed is a distance per frame, not per
		// second.
		this.gameObject.transform.Translate (Vector3.forward * speed);
	}

	void OnCollisionEnter(Collision col)
	{
        Debug.Log("I m in collider Bat");
		if (col.collider.CompareTag("Enemy") )
		{

            if (GlobalGameHandler.isSpecialAttackNinja == false && GlobalGameHandler.playerNo == 1)
            {
                GlobalGameHandler.isAttackedDoneOnce = true;
                col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 30f;
                GlobalGameHandler.isSpecialAttackNinja = false;
                col.gameObject.GetComponent<Animator>().Play("big_hit_to_head");

            }
            else
            {
                col.gameObject.GetComponent<EnemyHealthController>().healthValue -= 90f;
                col.gameObject.GetComponent<Animator>().Play("big_hit_to_head");
            }
		}
       if(GlobalGameHandler.playerNo==0)
        {
            Destroy(this.gameObject);
        }
	}
}
