/*
 * Moves a drifting orb toward the Jihedian point and takes damage from the player's four hit tags.
 * It ends in one of two ways: it dies and spawns qiuXS, or it touches a JIheGJ trigger, removes
 * itself and raises NpcDarkDragon.DarkDragonPower. HP is kept per instance. Death also follows the
 * shared NpcDarkDragon.Dead flag, so every orb clears once the dragon is dead.
 */
using UnityEngine;

public class DarkDragonGJ : MonoBehaviour 
{
	public GameObject Jihedian;
	public GameObject HPxianshi;
	/// <summary>
	/// Holds the last crit roll, from 0 to 100.
	/// </summary>
	int Bj;
	/// <summary>
	/// With 18 HP, an orb takes 18 normal hits or 9 crits.
	/// </summary>
	int HP=18;
	bool Jihe;
	public GameObject qiuXS;
// Update is called once per frame
void Update () 
	{
		// MoveTowards never overshoots the target. X closes at 0.15 units per second and y at
		// 0.25, so at 60 fps each frame moves x by 0.0025. Z is kept unchanged.
		transform.position=new Vector3(Mathf.MoveTowards(transform.position.x,Jihedian.transform.position.x,Time.deltaTime*0.15f),Mathf.MoveTowards(transform.position.y,Jihedian.transform.position.y,Time.deltaTime*0.25f),transform.position.z);
		if (HP<=0||NpcDarkDragon.Dead)
		{
		Destroy(gameObject);
		// Destroy only takes effect at the end of the frame, so this spawn can still read a valid
		// position.
		Instantiate(qiuXS,transform.position,transform.rotation);
		}
	}
void OnTriggerStay(Collider other)
	{
	// OnTriggerStay fires each physics step of contact, but the object is removed at frame end, so
	// Jihe keeps power to one rise per orb.
	if(other.gameObject.tag=="JIheGJ"&&!Jihe)
		{
		Jihe=true;
		NpcDarkDragon.DarkDragonPower++;
		Destroy(gameObject);
		Debug.Log("power+1");
		}
	}
void OnTriggerEnter(Collider other)
{
	// The HP>0 guard stops further contacts from dealing damage or spawning labels before Update
	// removes the orb.
	if(other.gameObject.tag=="HitPt"&&HP>0)
		{
		// Random.Range with ints excludes the maximum, so Bj is 0 to 100.
		Bj=Random.Range(0,101);
		// With Crit 20, rolls 21 to 100 take this branch and rolls 0 to 20 crit, so 21 of 101
		// rolls crit.
		if (Bj>Player.Crit)
		{
			HP=HP-1;
			// The label text and colour are set on the HPxianshi template before cloning, so the
			// clone carries them.
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
			HPxianshi.GetComponent<TextMesh>().text="-1";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
		if(Bj<=Player.Crit)
		{
			HP=HP-2;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
			HPxianshi.GetComponent<TextMesh>().text="-2";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
	}
	// Skill tags deal the same 1 or 2 damage as a plain hit.
	if(other.gameObject.tag=="HitJN1"&&HP>0)
		{
		Bj=Random.Range(0,101);
		if (Bj>Player.Crit)
		{
			HP=HP-1;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
			HPxianshi.GetComponent<TextMesh>().text="-1";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
		if(Bj<=Player.Crit)
		{
			HP=HP-2;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
			HPxianshi.GetComponent<TextMesh>().text="-2";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
	}
	if(other.gameObject.tag=="HitJN2"&&HP>0)
		{
		Bj=Random.Range(0,101);
		if (Bj>Player.Crit)
		{
			HP=HP-1;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
			HPxianshi.GetComponent<TextMesh>().text="-1";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
		if(Bj<=Player.Crit)
		{
			HP=HP-2;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
			HPxianshi.GetComponent<TextMesh>().text="-2";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
	}
	if(other.gameObject.tag=="HitJN3"&&HP>0)
		{
		Bj=Random.Range(0,101);
		if (Bj>Player.Crit)
		{
			HP=HP-1;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0,0);
			HPxianshi.GetComponent<TextMesh>().text="-1";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
		if(Bj<=Player.Crit)
		{
			HP=HP-2;
			HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f,0);
			HPxianshi.GetComponent<TextMesh>().text="-2";
			Instantiate(HPxianshi,transform.position,Quaternion.identity);
		}
	}

}
}
