/*
 * The normal damage part of the Dysnomia fight. Each hit tag subtracts the matching Player attack
 * value from NpcDysnomia.HP and spawns a red "-N" label at Coordinate. Unlike GQ1, there is no
 * change to speed or Hittimer. It removes itself when NpcDysnomia.Dead is set.
 */
using UnityEngine;

public class GQ2: MonoBehaviour 
{
public GameObject JN2jz;
public GameObject JN3jz;
public GameObject HPxianshi;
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
		// No lower bound applies here: HP 5 hit by PtAttack 8 becomes -3.
		NpcDysnomia.HP-=Player.PtAttack;
		HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
		HPxianshi.GetComponent<TextMesh>().text="-"+Player.PtAttack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN1")
		{
		NpcDysnomia.HP-=Player.JN1Attack;
		HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
		HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN1Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN2")
		{
		NpcDysnomia.HP-=Player.JN2Attack;
		// JN2 and JN3 hits also spawn their effect at this object.
		Instantiate(JN2jz,transform.position,transform.rotation);
		HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
		HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN2Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	if(other.gameObject.tag=="HitJN3")
		{
		NpcDysnomia.HP-=Player.JN3Attack;
		Instantiate(JN3jz,transform.position,transform.rotation);
		HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
		HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN3Attack.ToString();
		Instantiate(HPxianshi,Coordinate.transform.position,Quaternion.identity);
		}
	}
}
