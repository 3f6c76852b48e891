/*
 * Drives one enemy unit. Each frame it advances along its negative up axis and drifts sideways at
 * random within a clamped x band. Once HP reaches zero it plays a death animation, then after
 * three seconds pays out rewards and destroys itself. Trigger callbacks feed that loop through
 * shared flags: OnTriggerEnter rolls player hits against Player.HitRate and Player.Crit and sets
 * BeHiting to halt movement, and OnTriggerStay against a Chengbao-tagged collider halts it and
 * periodically lowers Player.HpDown while setting Hiting. Static Game, Player, NPC and CbBehit
 * fields carry level, stats, kill count and the under-attack flag between scripts.
 */
using UnityEngine;

public class NpcAward : MonoBehaviour {

	public int HP;
	int ATK;
	float HitCd;
	float BeHitCd;
	public GameObject Award;
	private Animator ADAward;

	float Deadtimer;
	float Behittimer;
	bool Hiting;
	bool BeHiting;
	public GameObject NpcHit1;
	/// <summary>
	/// Negative, so the velocity set in Update moves the unit against transform.up; hits set it to
	/// 0, and recovery restores it to -0.8 rather than this starting value.
	/// </summary>
	private float MoveSpeed = -1;
	/// <summary>
	/// Sideways limits; Update clamps the drifted x position into the range -2.45 to 2.45.
	/// </summary>
	private float bian1 = -2.45f;
	private float bian2 = 2.45f;
	private int ZouweiRD;
	/// <summary>
	/// Current sideways speed in units per second, re-rolled every 0.2 s.
	/// </summary>
	private float Zouwei;
	private float ZouweiTimer;
	private int Gj;
	private int Bj;
	public GameObject Hitdian;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
	// Use this for initialization
	void Start () {
		Game.NpcName = "制裁者";
		ADAward=Award.GetComponent<Animator> ();
		// Scales quadratically with level: at Game.level 2, HP = 45 + 9*2*2 = 81 and ATK = 5 + 7*2
		// = 19.
		HP = 45+9*Game.level*Game.level;
		ATK = 5 + 7 * Game.level;
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame while dead. Removing the collider stops further trigger callbacks, and
		// Deadtimer holds the payout back for three seconds; the final Destroy ends the object, so
		// the rewards and the NPCdead decrement are applied once.
		if (HP <= 0) {
			ADAward.Play ("Dead");
			CbBehit.CbifBehit = false;
			print ("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed = 0;
			Zouwei = 0;
			Destroy (gameObject.GetComponent<Collider> ());
			if ((Deadtimer += Time.deltaTime) >= 3) {
				NPC.NPCdead = NPC.NPCdead - 1;
				Game.Diamonds = Game.Diamonds + 3;
				Game.Gold = Game.Gold + 888 * Game.level;
				Destroy (gameObject);
			}
		}

		// After a hit the unit stands still and resumes at -0.8 only once 0.5 s have passed since
		// the last hit, because each hit resets Behittimer. While Hiting is true the &&
		// short-circuits, so the timer does not advance at all.
		if (BeHiting && HP > 0) {
			if (!Hiting && (Behittimer += Time.deltaTime) >= 0.5f) {
				BeHiting =false;
				MoveSpeed =-0.8f;
			}
			else {MoveSpeed = 0;}



		}

		// Random.Range with int bounds excludes the maximum, so ZouweiRD is 0, 1 or 2: stop, drift
		// left at 0.6 or drift right at 0.6. It is not rerolled while attacking, so Zouwei keeps
		// the 0 set by OnTriggerStay.
		if ((ZouweiTimer += Time.deltaTime) >= 0.2f && !Hiting && HP > 0) {
			ZouweiRD = Random.Range (0, 3);
			print ("ZouweiRD "+ZouweiRD);
			if (ZouweiRD == 0) {
				Zouwei = 0;
			}

			if (ZouweiRD == 1) {
				Zouwei = -0.6f;
			}

			if (ZouweiRD == 2) {
				Zouwei = 0.6f;
			}
			ZouweiTimer = 0;
		}

		// Forward motion comes from the velocity, while sideways drift is written straight into
		// the position and clamped to bian1..bian2.
		GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;
		GetComponent<Rigidbody> ().position = new Vector3 (Mathf.Clamp (GetComponent<Rigidbody> ().position.x+Zouwei*Time.deltaTime, bian1, bian2),
			GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
		
		print ("NPCHP"+HP);




	}

	void OnTriggerEnter (Collider other)
	{
		//---受击--
		if (other.gameObject.tag == "HitPt" && HP>0) {


			// Gj and Bj are 0..100 inclusive. With HitRate 80, a hit needs Gj <= 80 (81 of 101
			// values), and a hit is critical when Bj <= Player.Crit.
			Gj = Random.Range (0, 101);

			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				// On a normal hit, the damage text and red color are written into the HPxianshi
				// TextMesh before Instantiate, so the spawned copy shows them.
				if (Bj > Player.Crit) {
					HP=HP-Player.PtAttack;
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
				if (Bj <= Player.Crit) {
					// Critical damage is 1.5 times attack truncated by the int cast: PtAttack 15
					// gives (int)22.5 = 22, and the same number is shown in orange.
					HP=HP-(int)(Player.PtAttack*1.5);
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.PtAttack*1.5)).ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
			} 
			// A miss deals no damage but still sets BeHiting below, so the unit halts even when
			// missed.
			if (Gj > Player.HitRate) {
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}
			BeHiting = true;
			Behittimer = 0;

		}

		// Same roll as the basic attack, using Player.JN1Attack.
		if (other.gameObject.tag == "HitJN1" && HP>0) {

			Gj = Random.Range (0, 101);

			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP=HP- Player.JN1Attack;
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
				if (Bj <= Player.Crit) {
					HP=HP- (int)(Player.JN1Attack*1.5);
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN1Attack*1.5)).ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
			} 
			if (Gj > Player.HitRate) {
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}
			BeHiting = true;
			Behittimer = 0;

		}

		if (other.gameObject.tag == "HitJN2" && HP>0) {

			Gj = Random.Range (0, 101);

			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP=HP- Player.JN2Attack;
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					// JN2jz is spawned only on a landed hit, while the 0.2 upward shift below
					// applies on a miss as well.
					Instantiate (JN2jz, transform.position, transform.rotation);
				}
				if (Bj <= Player.Crit) {
					HP=HP- (int)(Player.JN2Attack*1.5);
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN2Attack*1.5)).ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN2jz, transform.position, transform.rotation);

				}

			} 
			if (Gj > Player.HitRate) {
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}


			GetComponent<Rigidbody> ().position = new Vector3 (
				GetComponent<Rigidbody> ().position.x,
				GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer = 0;



		}

		// Same as HitJN2, with JN3Attack and JN3jz and the same 0.2 shift along y.
		if (other.gameObject.tag == "HitJN3" && HP>0) {

			Gj = Random.Range (0, 101);

			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP=HP- Player.JN3Attack;
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);
				}
				if (Bj <= Player.Crit) {
					HP=HP- (int)(Player.JN3Attack*1.5);
					ADAward.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color(1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = ("-" + (int)(Player.JN3Attack*1.5)).ToString();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);

				}

			} 
			if (Gj > Player.HitRate) {
				HPxianshi.GetComponent<TextMesh> ().color = new Color(0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}

			GetComponent<Rigidbody> ().position = new Vector3 (
				GetComponent<Rigidbody> ().position.x,
				GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer = 0;


		}

	}


	/// <summary>
	/// Leaving the Chengbao collider ends the attack state, so Update can reroll drift and recover
	/// from hits; MoveSpeed is not changed here.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Chengbao") {
			Hiting = false;
			CbBehit.CbifBehit = false;
		}


	}


	void OnTriggerStay(Collider other){
		// HitCd accumulates only while in contact, so the first strike lands 0.7 s after arrival
		// and then every 0.7 s.
		if (other.gameObject.tag == "Chengbao" && HP>0) {
			MoveSpeed = 0;
			Zouwei = 0;
			if(HP>0){
				if((HitCd+=Time.deltaTime)>=0.7f)
				{
					ADAward.Play("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					// Damage is ATK minus Player.Def, kept between 1 and ATK: ATK 19 against Def
					// 25 still deals 1.
					Player.HpDown = Player.HpDown - Mathf.Clamp(ATK - Player.Def,1,ATK);
					HitCd=0;
					print (Player.HpDown);
					Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);		
				}
			}

		}

	}
}
