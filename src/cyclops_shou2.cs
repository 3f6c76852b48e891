/*
 * Reflects player hits on a Cyclops part. While NpcCyclops.BeHit2 is true, each hit tag heals
 * NpcCyclops.HP by the attack value and subtracts the same amount from Player.HpDown. It labels
 * this as "+N" at this object and "-N" at Playerjuli. While BeHit2 is false, hits only show
 * "Invalid!!". A reflected hit sets CbBehit.CbifBehit for half a second through the BeHit timer in
 * Update.
 */
using UnityEngine;
public class Cyclops_shou2 : MonoBehaviour 
{

	public GameObject HPxianshi1;
	public GameObject HPxianshi2;
	public GameObject Playerjuli;
	public GameObject JN2jz;
	public GameObject JN3jz;
	/// <summary>
	/// Set by a reflected hit and cleared by Update after 0.5 seconds.
	/// </summary>
	bool BeHit;
	/// <summary>
	/// Seconds since BeHit was set, reset to 0 when the window ends.
	/// </summary>
	float BeHittimer;

// Update is called once per frame
void Update () 
	{
		if (BeHit)
		{
			// The flag is set again every frame of the window, so another script clearing it
			// inside the window is overwritten next frame.
			CbBehit.CbifBehit=true;
			BeHittimer+=Time.deltaTime;
			// A second reflect inside the window does not reset the timer, so the window still
			// ends 0.5 s after the first reflect.
			if (BeHittimer>=0.5f)
			{
				BeHit=false;
				CbBehit.CbifBehit=false;
				BeHittimer=0;
			}
		}
		
	}
void OnTriggerEnter(Collider other)
	{
		// Once NpcCyclops.HP reaches 0, hits here neither heal nor label.
		if(other.gameObject.tag=="HitPt"&&NpcCyclops.HP>0)
			{
			// This check and the !BeHit2 check below are complementary, so exactly one of them
			// runs per hit.
			if (NpcCyclops.BeHit2)
				{
				NpcCyclops.HP+=Player.PtAttack;
				// The player loses exactly what the Cyclops gains. PtAttack 12 heals 12 and lowers
				// HpDown by 12.
				Player.HpDown-=Player.PtAttack;
				HPxianshi1.GetComponent<TextMesh>().color=new Color(0,1,0.3f);
				HPxianshi1.GetComponent<TextMesh>().text="+"+Player.PtAttack.ToString();
				Instantiate(HPxianshi1,transform.position,Quaternion.identity);
				
				HPxianshi2.GetComponent<TextMesh>().color=new Color(1,0,0);
				HPxianshi2.GetComponent<TextMesh>().text="-"+Player.PtAttack.ToString();
				// The player's label spawns at Playerjuli, not at this part.
				Instantiate(HPxianshi2,Playerjuli.transform.position,Quaternion.identity);
				BeHit=true;
				}
				if(!NpcCyclops.BeHit2)
					{
					HPxianshi1.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
					HPxianshi1.GetComponent<TextMesh>().text="Invalid!!";
					Instantiate(HPxianshi1,transform.position,Quaternion.identity);
					}
			}
		// Skill tags follow the same reflect-or-invalid rule with their own attack value.
		if(other.gameObject.tag=="HitJN1"&&NpcCyclops.HP>0)
			{
			if (NpcCyclops.BeHit2)
				{
				NpcCyclops.HP+=Player.JN1Attack;
				Player.HpDown-=Player.JN1Attack;
				HPxianshi1.GetComponent<TextMesh>().color=new Color(0,1,0.3f);
				HPxianshi1.GetComponent<TextMesh>().text="+"+Player.JN1Attack.ToString();
				Instantiate(HPxianshi1,transform.position,Quaternion.identity);
				
				HPxianshi2.GetComponent<TextMesh>().color=new Color(1,0,0);
				HPxianshi2.GetComponent<TextMesh>().text="-"+Player.JN1Attack.ToString();
				Instantiate(HPxianshi2,Playerjuli.transform.position,Quaternion.identity);
				BeHit=true;
				}
				if(!NpcCyclops.BeHit2)
					{
					HPxianshi1.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
					HPxianshi1.GetComponent<TextMesh>().text="Invalid!!";
					Instantiate(HPxianshi1,transform.position,Quaternion.identity);
					}
			}
		if(other.gameObject.tag=="HitJN2"&&NpcCyclops.HP>0)
			{
			if (NpcCyclops.BeHit2)
				{
				NpcCyclops.HP+=Player.JN2Attack;
				Player.HpDown-=Player.JN2Attack;
				HPxianshi1.GetComponent<TextMesh>().color=new Color(0,1,0.3f);
				HPxianshi1.GetComponent<TextMesh>().text="+"+Player.JN2Attack.ToString();
				Instantiate(HPxianshi1,transform.position,Quaternion.identity);
				// JN2 spawns its effect twice, once at this part and once at Playerjuli.
				Instantiate(JN2jz,transform.position,transform.rotation);
				Instantiate(JN2jz,Playerjuli.transform.position,Playerjuli.transform.rotation);
				
				HPxianshi2.GetComponent<TextMesh>().color=new Color(1,0,0);
				HPxianshi2.GetComponent<TextMesh>().text="-"+Player.JN2Attack.ToString();
				Instantiate(HPxianshi2,Playerjuli.transform.position,Quaternion.identity);
				BeHit=true;
				}
				if(!NpcCyclops.BeHit2)
					{
					HPxianshi1.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
					HPxianshi1.GetComponent<TextMesh>().text="Invalid!!";
					Instantiate(HPxianshi1,transform.position,Quaternion.identity);
					}
			}
		if(other.gameObject.tag=="HitJN3"&&NpcCyclops.HP>0)
			{
			if (NpcCyclops.BeHit2)
				{
				NpcCyclops.HP+=Player.JN3Attack;
				Player.HpDown-=Player.JN3Attack;
				HPxianshi1.GetComponent<TextMesh>().color=new Color(0,1,0.3f);
				HPxianshi1.GetComponent<TextMesh>().text="+"+Player.JN3Attack.ToString();
				Instantiate(HPxianshi1,transform.position,Quaternion.identity);
				// JN3 spawns its effect at both places as well.
				Instantiate(JN3jz,transform.position,transform.rotation);
				Instantiate(JN3jz,Playerjuli.transform.position,Playerjuli.transform.rotation);
				
				HPxianshi2.GetComponent<TextMesh>().color=new Color(1,0,0);
				HPxianshi2.GetComponent<TextMesh>().text="-"+Player.JN3Attack.ToString();
				Instantiate(HPxianshi2,Playerjuli.transform.position,Quaternion.identity);
				BeHit=true;
				}
				if(!NpcCyclops.BeHit2)
					{
					HPxianshi1.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
					HPxianshi1.GetComponent<TextMesh>().text="Invalid!!";
					Instantiate(HPxianshi1,transform.position,Quaternion.identity);
					}
			}
	}
}
