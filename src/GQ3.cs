/*
 * A silent part that heals NpcDysnomia.HP by each hit's attack value while lowering XZspeed by 40
 * and raising Hittimer by one. It spawns no effect or label.
 */
using UnityEngine;

public class GQ3 : MonoBehaviour 
{
public GameObject JN2jz;
public GameObject JN3jz;
public GameObject HPxianshi;

// Update is called once per frame
void Update () 
	{
		if(NpcDysnomia.Dead)
		{
		Destroy(gameObject);
		}
	}
void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="HitPt")
		{
		// One GQ1 hit followed by one GQ3 hit leaves XZspeed 20 higher and Hittimer unchanged.
		NpcDysnomia.XZspeed-=40;
		NpcDysnomia.Hittimer++;
		NpcDysnomia.HP+=Player.PtAttack;
		}
		if(other.gameObject.tag=="HitJN1")
		{
		NpcDysnomia.XZspeed-=40;
		NpcDysnomia.Hittimer++;
		NpcDysnomia.HP+=Player.JN1Attack;
		}
		if(other.gameObject.tag=="HitJN2")
		{
		NpcDysnomia.XZspeed-=40;
		NpcDysnomia.Hittimer++;
		NpcDysnomia.HP+=Player.JN2Attack;
		}
		if(other.gameObject.tag=="HitJN3")
		{
		NpcDysnomia.XZspeed-=40;
		NpcDysnomia.Hittimer++;
		NpcDysnomia.HP+=Player.JN3Attack;
		}
	}
}
