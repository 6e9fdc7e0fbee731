/*
 * Pressing F spawns a bullet and pressing M spawns a missile at each of the first three spawn
 * points. Each projectile takes that point's own position and rotation. The clones are not stored,
 * so nothing in this class moves or removes them after they spawn.
 */
using UnityEngine;

public class BulletGeneraterCar : MonoBehaviour {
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
		// Bulletpos must hold at least three entries, or this throws IndexOutOfRangeException. Any
		// entries past the third are ignored.
		GameObject bullet1=(GameObject)Instantiate(Bullet,Bulletpos[0].transform.position,Bulletpos[0].transform.rotation);
		GameObject bullet2=(GameObject)Instantiate(Bullet,Bulletpos[1].transform.position,Bulletpos[1].transform.rotation);
		GameObject bullet3=(GameObject)Instantiate(Bullet,Bulletpos[2].transform.position,Bulletpos[2].transform.rotation);
	}
	public void MissileInstantiate()
	{
		// Missiles follow the same three-point rule. Unlike BulletGenerate, there is no loop, so
		// the count stays fixed at three.
		GameObject miss1=(GameObject)Instantiate(Missile,Bulletpos[0].transform.position,Bulletpos[0].transform.rotation);
		GameObject miss2=(GameObject)Instantiate(Missile,Bulletpos[1].transform.position,Bulletpos[1].transform.rotation);
		GameObject miss3=(GameObject)Instantiate(Missile,Bulletpos[2].transform.position,Bulletpos[2].transform.rotation);
	}
}
