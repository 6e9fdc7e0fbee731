/*
 * Pressing F spawns one bullet and pressing M spawns one missile at every spawn point in
 * Bulletpos. A street light with a Rigidbody that this object hits is handed over to physics.
 */
using UnityEngine;

public class BulletGenerate : MonoBehaviour {
	public GameObject Bullet,Missile;
	public GameObject[] Bulletpos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.F)){
				BulletInstantiate();
		}
		if(Input.GetKeyDown (KeyCode.M)){
			MissileInstantiate();
		}
	}
	public void BulletInstantiate()
	{
		foreach(GameObject bulletPos in Bulletpos)
		{
			// Bullets take the rotation of the spawn point's root object, so they face the way the
			// whole hierarchy faces. Missiles below use each spawn point's own rotation.
			GameObject bullet=(GameObject)Instantiate(Bullet,bulletPos.transform.position,bulletPos.transform.root.rotation);
		}
	}
	public void MissileInstantiate()
	{
		foreach(GameObject bulletPos in Bulletpos)
		{
			GameObject missile=(GameObject)Instantiate(Missile,bulletPos.transform.position,bulletPos.transform.rotation);
		}
	}
	
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "StreetLight" && col.gameObject.GetComponent<Rigidbody>() != null) {
			// Clearing isKinematic lets gravity and collisions move the light. Lights without a
			// Rigidbody are skipped by the null check.
			col.gameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
	}
}
