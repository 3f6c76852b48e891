/*
 * Applies player hits to a Cyclops part with a hit roll and then a crit roll. Each hit tag first
 * rolls Gj against Player.HitRate and shows "Miss!!" on failure. A landed hit rolls Bj against
 * Player.Crit and deals either the plain attack value or 1.5 times it, truncated, to
 * NpcCyclops.HP. Labels spawn at this object. JN2 and JN3 hits also spawn their effect prefab when
 * they land.
 */
using UnityEngine;
public class Cyclops_tou : MonoBehaviour 
{
	/// <summary>
	/// The last hit roll, from 0 to 100; it is overwritten on every hit.
	/// </summary>
	int Gj;
	/// <summary>
	/// The last crit roll, from 0 to 100, drawn only when a hit lands.
	/// </summary>
	int Bj;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
void OnTriggerEnter(Collider other)
	{
		// Once NpcCyclops.HP is 0 or lower, hits here are ignored completely, with no miss label
		// either.
		if(other.gameObject.tag=="HitPt"&&NpcCyclops.HP>0)
		{
			// Random.Range excludes 101, so Gj is 0 to 100. HitRate 90 lands 91 of 101 rolls, and
			// HitRate 100 or more always lands.
			Gj=Random.Range(0,101);
			// This test and the Gj>HitRate test below cover every roll, so a hit either lands or
			// misses, never both.
			if (Gj<=Player.HitRate)
			{
				Bj=Random.Range(0,101);
				// With Crit 0, only a roll of 0 crits, a 1 in 101 chance.
				if(Bj>Player.Crit)
				{
					NpcCyclops.HP-=Player.PtAttack;
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.PtAttack.ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				if(Bj<=Player.Crit)
				{
					// The cast truncates: PtAttack 7 gives 10.5, which becomes 10. The label uses
					// the same expression, so it matches the damage dealt.
					NpcCyclops.HP-=(int)(Player.PtAttack*1.5f);
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+((int)(Player.PtAttack*1.5f)).ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
			}
			// A miss changes no HP and only spawns the cyan label.
			if(Gj>Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
		}
		// JN1 uses the same rolls and multiplier with JN1Attack.
		if(other.gameObject.tag=="HitJN1"&&NpcCyclops.HP>0)
		{
			Gj=Random.Range(0,101);
			if (Gj<=Player.HitRate)
			{
				Bj=Random.Range(0,101);
				if(Bj>Player.Crit)
				{
					NpcCyclops.HP-=Player.JN1Attack;
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN1Attack.ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				if(Bj<=Player.Crit)
				{
					NpcCyclops.HP-=(int)(Player.JN1Attack*1.5f);
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+((int)(Player.JN1Attack*1.5f)).ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
			}
			if(Gj>Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
		}
		if(other.gameObject.tag=="HitJN2"&&NpcCyclops.HP>0)
		{
			Gj=Random.Range(0,101);
			if (Gj<=Player.HitRate)
			{
				Bj=Random.Range(0,101);
				if(Bj>Player.Crit)
				{
					NpcCyclops.HP-=Player.JN2Attack;
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN2Attack.ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					// The JN2 effect spawns on both normal and crit hits, but not on a miss.
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
				if(Bj<=Player.Crit)
				{
					NpcCyclops.HP-=(int)(Player.JN2Attack*1.5f);
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+((int)(Player.JN2Attack*1.5f)).ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
			}
			if(Gj>Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
		}
		if(other.gameObject.tag=="HitJN3"&&NpcCyclops.HP>0)
		{
			Gj=Random.Range(0,101);
			if (Gj<=Player.HitRate)
			{
				Bj=Random.Range(0,101);
				if(Bj>Player.Crit)
				{
					NpcCyclops.HP-=Player.JN3Attack;
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN3Attack.ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
				if(Bj<=Player.Crit)
				{
					// With JN3Attack 15, a crit deals (int)22.5, which is 22.
					NpcCyclops.HP-=(int)(Player.JN3Attack*1.5f);
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+((int)(Player.JN3Attack*1.5f)).ToString();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
			}
			if(Gj>Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
		}
	}
}
