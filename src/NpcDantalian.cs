/*
 * Drives an enemy that walks along its negative up axis, drifts sideways at random and attacks
 * whatever tagged Chengbao it touches. Update handles death, a short stop after being hit, and
 * movement. OnTriggerEnter rolls hit and critical chances against the player's stats for each of
 * four attack tags and spawns floating damage text. OnTriggerStay deals timed damage to the player
 * while in contact, and OnTriggerExit ends that attack state. The Hiting and BeHiting flags and
 * MoveSpeed pass state between these callbacks and Update.
 */
using UnityEngine;

public class NpcDantalian : MonoBehaviour {
    public int   HP;
	private int  ATK;
	private float HitCd;
	private float BeHitCd;
	public GameObject Dantalian;
	private Animator ADDantalian;
	private float Deadtimer;
	private float Behittimer;
	private bool  Hiting;
	private bool  BeHiting;
	private int   ZouweiRD;
	private float Zouwei;
	private float ZouweiTimer;
	private int   Gj;
	private int   Bj;
	public GameObject NpcHit1;
	public GameObject Hitdian;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
	/// <summary>
	/// Forward speed along transform.up. It is negative and is set to zero while stopped by a hit,
	/// attacking or dead.
	/// </summary>
	private float MoveSpeed = -0.8f;
	private float bian1 = -2.45f;
	private float bian2 = 2.45f;
	// Use this for initialization
	void Start () {
		Game.NpcName = "[精英] 达坦尼安";
		ADDantalian = Dantalian.GetComponent<Animator>();
		// HP is 50+16*level² and ATK is 16+11*level: level 3 gives 194 HP and 49 ATK.
		HP   = 50 + 16 * Game.level * Game.level;
		ATK = 16 + 11 * Game.level;
	}	
	// Update is called once per frame
	void Update () {
		// Repeats every frame while dead; after three seconds the kill counter drops, diamonds and
		// gold scaled by level are added, and the object is destroyed.
		if (HP<=0) {
			ADDantalian.Play("Dead");
			CbBehit.CbifBehit = false;
			Debug.Log ("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed = 0f;
			Zouwei = 0f;
			Destroy (gameObject.GetComponent<Collider>());

			//消除判断
			if((Deadtimer += Time.deltaTime)>=3f){
				NPC.NPCdead--;
				Game.Diamonds+=3;
				Game.Gold +=1888*Game.level;
				Destroy (gameObject);
			}
		}

		// Stops the body for 0.3 s after the last hit, then restores MoveSpeed to -0.8. While
		// Hiting, it stays stopped and Behittimer does not advance.
		if (BeHiting&&HP>0) {
			if(!Hiting){
				if((Behittimer += Time.deltaTime)>=0.3f){
					BeHiting = false;
					MoveSpeed = -0.8f;
				}else{
					MoveSpeed = 0f;
				}
			}else{
				MoveSpeed = 0f;
			}
		}	


		// Every half second, unless attacking, a sideways drift of -0.8, 0 or 0.8 units per second
		// is rolled.
		if ((ZouweiTimer += Time.deltaTime)>=0.5f&&!Hiting&&HP>0){
			ZouweiRD = Random.Range(0,3);
			Debug.Log ("ZouweiRD "+ZouweiRD);
			if (ZouweiRD == 0){
				Zouwei = 0f;
			}
			if (ZouweiRD == 1){
				Zouwei = -0.8f;
			}
			if (ZouweiRD == 2){
				Zouwei = 0.8f;
			}
			ZouweiTimer = 0f;
		}
			
		GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
		// Drift is applied by writing the position directly, with x clamped to [-2.45, 2.45].
		GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime,bian1,bian2),GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z);
		Debug.Log ("NPCHP"+HP);
	}

	void OnTriggerEnter(Collider other){
		// Gj and Bj each take 101 values, 0 to 100. A hit lands when Gj<=HitRate, so HitRate 90
		// hits on 91 of 101 rolls. A critical comes when Bj<=Crit and deals 1.5 times damage
		// truncated, so PtAttack 25 becomes 37.
		if (other.gameObject.tag =="HitPt"&&HP>0){
			Gj = Random.Range(0,101);
			if(Gj<=Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj>Player.Crit){
					HP   = HP-Player.PtAttack;
					ADDantalian.Play("BeHit");
					// Color and text are set on HPxianshi itself before it is cloned, so the
					// spawned copy shows red for normal damage, orange for a critical and cyan for
					// a miss.
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.PtAttack.ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);

				}

				if(Bj<=Player.Crit){
					HP   = HP-(int)(Player.PtAttack*1.5);
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0.5f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.PtAttack*1.5)).ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);

				}

			}

			if(Gj>Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color = new Color(0f,0.8f,1f);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);

			}

			// Any hit or miss restarts the 0.3 s stop in Update.
			BeHiting = true;
			Behittimer = 0f;
		}

		if (other.gameObject.tag =="HitJN1"&&HP>0){
			Gj = Random.Range(0,101);
			if(Gj<=Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj>Player.Crit){
					HP = HP-Player.JN1Attack;
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN1Attack.ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}

				if(Bj<=Player.Crit){
					HP = HP-(int)(Player.JN1Attack*1.5);
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0.5f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN1Attack*1.5)).ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}

			}

			if(Gj>Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color = new Color(0f,0.8f,1f);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			BeHiting = true;
			Behittimer = 0f;
		}

		// Uses the same rolls with JN2Attack. A landed hit also spawns JN2jz, and the body is
		// pushed 0.2 up in y whether or not the hit landed.
		if (other.gameObject.tag =="HitJN2"&&HP>0){
			Gj = Random.Range(0,101);
			if(Gj<=Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj>Player.Crit){
					HP = HP-Player.JN2Attack;
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN2Attack.ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN2jz,transform.position,transform.rotation);

				}

				if(Bj<=Player.Crit){
					HP = HP-(int)(Player.JN2Attack*1.5);
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0.5f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN2Attack*1.5)).ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN2jz,transform.position,transform.rotation);
				}

			}

			if(Gj>Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color = new Color(0f,0.8f,1f);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}	
			GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0f;
		}

		// Same as HitJN2, but with JN3Attack and JN3jz.
		if (other.gameObject.tag =="HitJN3"&&HP>0){
			Gj = Random.Range(0,101);
			if(Gj<=Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj>Player.Crit){
					HP = HP-Player.JN3Attack;
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN3Attack.ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN3jz,transform.position,transform.rotation);
				}

				if(Bj<=Player.Crit){
					HP = HP-(int)(Player.JN3Attack*1.5);
					ADDantalian.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color = new Color(1f,0.5f,0f);
					HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN3Attack*1.5)).ToString ();
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					Instantiate(JN3jz,transform.position,transform.rotation);
				}

			}

			if(Gj>Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color = new Color(0f,0.8f,1f);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			
			GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0f;
		}

	}

	void OnTriggerExit(Collider other){
		// Leaving the Chengbao trigger clears Hiting, so drift rolling resumes, and resets the
		// shared CbBehit flag.
		if (other.gameObject.tag =="Chengbao"){
			Hiting = false;
			CbBehit.CbifBehit = false;	
		}
	}

	void OnTriggerStay (Collider other){
		// While touching Chengbao the body halts. HitCd accumulates contact time, and each full
		// second it plays Hit, subtracts clamp(ATK-Def,1,ATK) from Player.HpDown, subtracts
		// 2*level from Mp and spawns NpcHit1 at Hitdian.
		if (other.gameObject.tag =="Chengbao"&&HP>0) {
			MoveSpeed = 0f;
			Zouwei = 0f;
			if (HP>0){
				if((HitCd += Time.deltaTime)>=1f){
					ADDantalian.Play ("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);
					Player.Mp -= 2*Game.level;
					HitCd = 0f;
					Debug.Log (Player.HpDown);
					Instantiate (NpcHit1,Hitdian.transform.position,Hitdian.transform.rotation);
				}
			}
		}
	}
}
