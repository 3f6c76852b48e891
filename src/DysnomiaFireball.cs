/*
 * Moves a fireball along its up axis only while NpcDysnomia is attacking or dead. On touching a
 * Chengbao trigger it damages the player, shakes the camera and removes itself one second later.
 */
using UnityEngine;

public class DysnomiaFireball : MonoBehaviour 
{
	public GameObject baozha7;
	public GameObject Sprite;
	float Speed;
	public static int ATK;
	float timer;
	bool hit;



// Update is called once per frame
void Update () 
	{
		// Speed is 5 while attacking or dead, and otherwise 0, so the fireball holds still between
		// attacks.
		if (NpcDysnomia.Hiting||NpcDysnomia.Dead)
		{
			Speed=5;
		}
		else 
			if (!NpcDysnomia.Hiting)
			{
				Speed=0;
			}
		GetComponent<Rigidbody>().velocity=transform.up*Speed;
		if (hit)
		{
			timer+=Time.deltaTime;
			if (timer>=1)
			{
				// The shared flags are cleared before removal so the shake and hit state end with
				// the fireball.
				CbBehit.CbifBehit=false;
				ShakeCamera.Zhendong=false;
				Destroy(gameObject);
			}
		}
		if(NpcDysnomia.HP<=0&&!NpcDysnomia.Hiting)
		{
			CbBehit.CbifBehit=false;
			ShakeCamera.Zhendong=false;
			Destroy(gameObject);
		}
	}
void OnTriggerEnter(Collider other)
	{
if(other.gameObject.tag!="bianjie")
	{
	if(other.gameObject.tag=="Chengbao")
		{
		Destroy(Sprite);
		CbBehit.CbifBehit=true;
		ShakeCamera.Zhendong=true;
		hit=true;
		// Clamp keeps damage at least 1. ATK 10 against Def 15 gives 1; against Def 4 it gives 6.
		Player.HpDown-=Mathf.Clamp(ATK-Player.Def,1,ATK);
		Instantiate(baozha7,transform.position,transform.rotation);
		}
	}
	}
}
