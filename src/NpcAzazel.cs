/*
 * Drives one enemy unit that advances along its negative up axis at -2.5 and drifts sideways at
 * random within a clamped x band. Three seconds after HP reaches zero it pays out rewards and
 * destroys itself. Every three seconds Update rolls Roll, which spawns a matching marker object
 * and makes one of the four player attack types show "Invalid!!" and deal no damage until the next
 * roll. OnTriggerEnter resolves the remaining hits, and on a miss sets shanbi so the next Update
 * moves the unit toward a random point. OnTriggerStay attacks a Chengbao-tagged collider every 0.3
 * s through Player.HpDown, with the Hiting, BeHiting and shanbi flags carrying state between these
 * callbacks.
 */
using UnityEngine;

public class NpcAzazel : MonoBehaviour {

	public int HP;
	int ATK;
	float HitCd;
	float BeHitCd;
	public GameObject Azazel;
	private Animator ADAzazel;

	float Deadtimer;
	float Behittimer;
	bool Hiting;
	bool BeHiting;
	public GameObject NpcHit1;
	private float MoveSpeed = -2.5f;
	private float bian1 = -2.45f;
	private float bian2 = 2.45f;
	private int ZouweiRD;
	private float Zouwei;
	private float ZouweiTimer;
	private int Gj;
	private int Bj;
	public GameObject Hitdian;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
	/// <summary>
	/// Spawned at the unit's position on every blocked attack and every miss.
	/// </summary>
	public GameObject Canying;
	/// <summary>
	/// Set by a miss in OnTriggerEnter and consumed by the next Update, which moves the unit and
	/// clears it.
	/// </summary>
	bool shanbi;
	/// <summary>
	/// Ranges 0..4: values 1 to 4 block PtAttack, JN1, JN2 or JN3 respectively, and 0 blocks none.
	/// It stays 0 until the first roll.
	/// </summary>
	int Roll;
	private float Rolltimer;
	/// <summary>
	/// PTfail, JN1fail, JN2fail and JN3fail are spawned when Roll selects 1, 2, 3 or 4
	/// respectively.
	/// </summary>
	public GameObject PTfail;
	public GameObject JN1fail;
	public GameObject JN2fail;
	public GameObject JN3fail;
	// Use this for initialization
	void Start () {
		Game.NpcName = "[英雄] 阿赛尔";
		ADAzazel=Azazel.GetComponent<Animator> ();
		// At Game.level 2, HP = 180 + 60*2*2 = 420 and ATK = 20 + 15*2 = 50.
		HP = 180+60*Game.level*Game.level;
		ATK = 20 + 15 * Game.level;
	}

	// Update is called once per frame
	void Update () {
		// Three-second death delay as usual: removing the collider ends trigger callbacks, and the
		// payout is 100 diamonds plus 3888 gold per level.
		if (HP <= 0) {
			ADAzazel.Play ("Dead");
			CbBehit.CbifBehit = false;
			print ("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed = 0;
			Zouwei = 0;
			Destroy (gameObject.GetComponent<Collider> ());
			if ((Deadtimer += Time.deltaTime) >= 3) {
				NPC.NPCdead = NPC.NPCdead - 1;
				Game.Diamonds = Game.Diamonds + 100;
				Game.Gold = Game.Gold + 3888 * Game.level;
				Destroy (gameObject);
			}
		}

		if (BeHiting && HP > 0) {
			if (!Hiting) {
				// Recovery needs 0.3 s since the last hit, no attack in progress and no pending
				// dodge.
				if ((Behittimer += Time.deltaTime) >= 0.3f && !shanbi) {
					BeHiting =false;
					MoveSpeed =-2.5f;
				}

			}
			// Dodge: each coordinate steps toward a fresh random integer target, x in -4..3 and y
			// in 3..9 because int Random.Range excludes its maximum. Each step moves at most
			// deltaTime*100, about 1.7 units at 60 fps. It lasts one frame only, since shanbi and
			// BeHiting are cleared right after and speed is restored.
			if (shanbi)
			{
				transform.position = new Vector3 (
					Mathf.MoveTowards (transform.position.x, Random.Range (-4, 4), Time.deltaTime*100f),
					Mathf.MoveTowards (transform.position.y, Random.Range (3, 10), Time.deltaTime*100f),
					transform.position.z);
				BeHiting = false;
				shanbi = false;
				MoveSpeed =-2.5f;
			}
		}
			
		// Rolltimer starts at 0, so the first roll comes after 3 s. Random.Range(0, 5) yields
		// 0..4, giving each attack type a one-in-five chance of being blocked for the next 3 s.
		if ((Rolltimer += Time.deltaTime) >= 3 && HP > 0) {
			Roll = Random.Range (0, 5);
			Rolltimer = 0;

			if (Roll == 1) {
				Instantiate (PTfail, gameObject.transform.position, gameObject.transform.rotation);
			}

			if (Roll == 2) {
				Instantiate (JN1fail, gameObject.transform.position, gameObject.transform.rotation);
			}

			if (Roll == 3) {
				Instantiate (JN2fail, gameObject.transform.position, gameObject.transform.rotation);
			}

			if (Roll == 4) {
				Instantiate (JN3fail, gameObject.transform.position, gameObject.transform.rotation);
			}

		}
		
		// Drift is rerolled every 0.3 s among 0, -2 and +2 units per second, and is skipped while
		// attacking.
		if ((ZouweiTimer += Time.deltaTime) >= 0.3f && !Hiting && HP > 0) {
			ZouweiRD = Random.Range (0, 3);
			print ("ZouweiRD "+ZouweiRD);
			if (ZouweiRD == 0) {
				Zouwei = 0;
			}

			if (ZouweiRD == 1) {
				Zouwei = -2f;
			}

			if (ZouweiRD == 2) {
				Zouwei = 2f;
			}
			ZouweiTimer = 0;
		}

		// Forward speed comes from the velocity; sideways drift is written into the position and
		// clamped to bian1..bian2.
		GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;
		GetComponent<Rigidbody> ().position = new Vector3 (Mathf.Clamp (GetComponent<Rigidbody> ().position.x+Zouwei*Time.deltaTime, bian1, bian2),
			GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);

		print ("NPCHP"+HP);




	}

	void OnTriggerEnter (Collider other)
	{
		//---受击--
		if (other.gameObject.tag == "HitPt" && HP>0) {

			// Roll 1 makes basic attacks ineffective: there is no hit roll and no damage, only the
			// text and the Canying spawn, and BeHiting is still set below, which halts the unit.
			if(Roll==1)
			{
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Invalid!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
				Instantiate (Canying, transform.position, Quaternion.identity);
			}

			else {
				// Gj and Bj are 0..100. A hit needs Gj <= Player.HitRate and is critical when Bj
				// <= Player.Crit, dealing (int)(attack*1.5); for example, 15 becomes 22.
				Gj = Random.Range (0, 101);

				if (Gj <= Player.HitRate) {
					Bj = Random.Range (0, 101);
					if (Bj > Player.Crit) {
						HP = HP - Player.PtAttack;
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
					if (Bj <= Player.Crit) {
						HP = HP - (int)(Player.PtAttack * 1.5);
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
						HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
				} 
				// A miss counts as a dodge: shanbi makes the next Update move the unit.
				if (Gj > Player.HitRate) {
					HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
					HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (Canying, transform.position, Quaternion.identity);
					shanbi = true;

				}
			}
			BeHiting = true;
			Behittimer = 0;

		}

		// Same as the basic attack, but blocked when Roll is 2 and using JN1Attack.
		if (other.gameObject.tag == "HitJN1" && HP>0) {

			if(Roll==2)
			{
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Invalid!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
				Instantiate (Canying, transform.position, Quaternion.identity);
			}

			else {
				Gj = Random.Range (0, 101);

				if (Gj <= Player.HitRate) {
					Bj = Random.Range (0, 101);
					if (Bj > Player.Crit) {
						HP = HP - Player.JN1Attack;
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
					if (Bj <= Player.Crit) {
						HP = HP - (int)(Player.JN1Attack * 1.5);
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
						HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN1Attack * 1.5)).ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
				} 
				if (Gj > Player.HitRate) {
					HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
					HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (Canying, transform.position, Quaternion.identity);
					shanbi = true;

				}
			}

			BeHiting = true;
			Behittimer = 0;

		}

		// Blocked when Roll is 3; otherwise damage uses JN2Attack.
		if (other.gameObject.tag == "HitJN2" && HP>0) {

			if(Roll==3)
			{
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Invalid!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
				Instantiate (Canying, transform.position, Quaternion.identity);
			}

			else {
				Gj = Random.Range (0, 101);

				if (Gj <= Player.HitRate) {
					Bj = Random.Range (0, 101);
					if (Bj > Player.Crit) {
						HP = HP - Player.JN2Attack;
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
						
					}
					if (Bj <= Player.Crit) {
						HP = HP - (int)(Player.JN2Attack * 1.5);
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
						HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN2Attack * 1.5)).ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);

					}

				} 
				if (Gj > Player.HitRate) {
					HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
					HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (Canying, transform.position, Quaternion.identity);
					shanbi = true;

				}
			}

			BeHiting = true;
			Behittimer = 0;


		}

		// Blocked when Roll is 4; otherwise damage uses JN3Attack.
		if (other.gameObject.tag == "HitJN3" && HP>0) {

			if(Roll==4)
			{
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Invalid!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
				Instantiate (Canying, transform.position, Quaternion.identity);
			}

			else {
				Gj = Random.Range (0, 101);

				if (Gj <= Player.HitRate) {
					Bj = Random.Range (0, 101);
					if (Bj > Player.Crit) {
						HP = HP - Player.JN3Attack;
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
					if (Bj <= Player.Crit) {
						HP = HP - (int)(Player.JN3Attack * 1.5);
						ADAzazel.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
						HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN3Attack * 1.5)).ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);

					}

				} 
				if (Gj > Player.HitRate) {
					HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
					HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (Canying, transform.position, Quaternion.identity);
					shanbi = true;
				}
			}

			BeHiting = true;
			Behittimer = 0;

		}



	}


	/// <summary>
	/// Leaving Chengbao ends the attack state. Leaving a trigger with any other tag restores full
	/// speed at once, without waiting for the 0.3 s recovery.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Chengbao") {
			Hiting = false;
			CbBehit.CbifBehit = false;
		}
		else
		{
			MoveSpeed =-2.5f;
		}


	}


	void OnTriggerStay(Collider other){
		// HitCd grows only during contact, so the first strike lands 0.3 s after arrival and
		// repeats every 0.3 s.
		if (other.gameObject.tag == "Chengbao" && HP>0) {
			MoveSpeed = 0;
			Zouwei = 0;
			if(HP>0){
				if((HitCd+=Time.deltaTime)>=0.3f)
				{
					ADAzazel.Play("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					// Damage is ATK minus Player.Def, clamped to at least 1: ATK 50 against Def 30
					// deals 20, and against Def 60 it deals 1.
					Player.HpDown = Player.HpDown - Mathf.Clamp(ATK - Player.Def,1,ATK);
					HitCd=0;
					print (Player.HpDown);
					Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);		
				}
			}

		}

	}
}
