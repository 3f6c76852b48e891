/*
 * A Dysnomia part that turns player hits against the player. Each hit tag heals NpcDysnomia.HP by
 * the matching Player attack value, raises XZspeed by 60 and lowers Hittimer by one. It also
 * spawns a heal effect and a cyan "+N" label at Coordinate. The object removes itself once
 * NpcDysnomia.Dead is set.
 */
using UnityEngine;

public class GQ1 : MonoBehaviour 
{
public GameObject JN2jz;
public GameObject JN3jz;
public GameObject HPxianshi;
public GameObject HPupEffect;
public GameObject Coordinate;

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
		// No cap appears here: three hits add 180 to XZspeed.
		NpcDysnomia.XZspeed+=60;
		NpcDysnomia.Hittimer--;
		NpcDysnomia.HP+=Player.PtAttack;
		Instantiate(HPupEffect,Coordinate.transform.position,Coordinate.transform.rotation);
		// The label is configured on the template before cloning, so the clone shows this colour
		// and text.
		HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
		HPxianshi.GetComponent<TextMesh>().text="+"+Player.PtAttack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN1")
		{
		NpcDysnomia.XZspeed+=60;
		NpcDysnomia.Hittimer--;
		NpcDysnomia.HP+=Player.JN1Attack;
		Instantiate(HPupEffect,Coordinate.transform.position,Coordinate.transform.rotation);
		HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
		HPxianshi.GetComponent<TextMesh>().text="+"+Player.JN1Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN2")
		{
		NpcDysnomia.XZspeed+=60;
		NpcDysnomia.Hittimer--;
		NpcDysnomia.HP+=Player.JN2Attack;
		Instantiate(HPupEffect,Coordinate.transform.position,Coordinate.transform.rotation);
		// JN2 and JN3 hits also spawn their own effect at this object rather than at Coordinate.
		Instantiate(JN2jz,transform.position,transform.rotation);
		HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
		HPxianshi.GetComponent<TextMesh>().text="+"+Player.JN2Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN3")
		{
		NpcDysnomia.XZspeed+=60;
		NpcDysnomia.Hittimer--;
		NpcDysnomia.HP+=Player.JN3Attack;
		Instantiate(HPupEffect,Coordinate.transform.position,Coordinate.transform.rotation);
		Instantiate(JN3jz,transform.position,transform.rotation);
		HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
		HPxianshi.GetComponent<TextMesh>().text="+"+Player.JN3Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	}
}
