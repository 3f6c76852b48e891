/*
 * Runs one melee enemy. Each frame it moves along transform.up at MoveSpeed and drifts sideways at
 * a randomly chosen Zouwei, with x held between bian1 and bian2. While it stays inside a
 * "Chengbao" trigger it stops and strikes every 1.3 s, which lowers Player.HpDown and sets the
 * shared CbBehit.CbifBehit flag. Player hit triggers roll hit and crit chances against Player
 * stats, cut HP and spawn floating TextMesh numbers. At HP 0 or less it plays "Dead", waits 3 s,
 * then decrements NPC.NPCdead, grants Diamonds and Gold, and destroys itself.
 */
using UnityEngine;

public class NpcMinotaur : MonoBehaviour {

	/// <summary>
	/// Speed along transform.up; the negative value moves the enemy against its up axis. It is
	/// zeroed while staggered, attacking or dead, and only the stagger branch in Update sets it
	/// back to -0.6.
	/// </summary>
	private float MoveSpeed = -0.6f;
	public int HP; 
	private int ATK; 

    
    /// <summary>
    /// Seconds spent inside the "Chengbao" trigger since the last strike; OnTriggerStay strikes and
    /// resets it at 1.3.
    /// </summary>
    private float HitCd; 
	private float BeHitCd; 
    /// <summary>
    /// Sideways x speed, always one of 0, -0.6 or 0.6. ZouweiTimer rerolls it every 0.5 s.
    /// </summary>
    float Zouwei; 
	float ZouweiTimer;
	
    public GameObject Minotaur;
	public GameObject NpcHit1;
	public GameObject Hitdian;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
	
    /// <summary>
    /// bian1 and bian2 are the x bounds the rigidbody position is clamped to in Update.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;

    Animator ADMinotaur;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
	bool BeHiting;
    int ZouweiRD;

	/// <summary>
	/// Gj is the hit roll and Bj the crit roll; both are ints in 0..100 inclusive from
	/// Random.Range(0, 101).
	/// </summary>
	int Gj;
	int Bj;

	void Start () {
		Game.NpcName = "[精英] 弥诺陶洛斯";
		ADMinotaur= Minotaur.GetComponent<Animator>();
		// Both stats scale with Game.level. At level 3, HP = 50 + 20*9 = 230 and ATK = 10 + 21 =
		// 31.
		HP = 50 + (20 * Game.level*Game.level);
		ATK = 10 + (7 * Game. level);
	}
	
	void Update () {
		// This branch runs on every frame while HP <= 0, so the death timer keeps counting even
		// after the collider is gone.
		if (HP <= 0 ) {
			ADMinotaur.Play ("Dead");
			CbBehit.CbifBehit = false;

			Debug.Log ("NPC.NPCdead" + NPC.NPCdead);
			MoveSpeed = 0f;
			Zouwei = 0f;
			Destroy (gameObject.GetComponent<Collider> ());
			// Destroy(gameObject) runs in the same frame Deadtimer reaches 3 s, so Update does not
			// run again and the rewards are granted once.
			if ((Deadtimer += Time.deltaTime) >= 3f) {
				NPC.NPCdead--;
				Game.Diamonds += 10;
				Game.Gold += 1588 * Game.level;
				Destroy (gameObject);
			}
		}
		

		// Stagger: after a hit the enemy stands still for 0.3 s and then gets its -0.6 speed back.
		// While Hiting is true it stays at 0 and the timer does not advance.
		if (BeHiting && HP > 0)  {
			if (!Hiting) {
				if ((Behittimer += Time.deltaTime) >= 0.3f) {
					BeHiting = false;
					MoveSpeed = -0.6f;
				} else
					MoveSpeed = 0f;
			} else
				MoveSpeed = 0f;
		}

		// ZouweiTimer keeps counting while the enemy is attacking, so a new sideways direction is
		// picked on the first frame after Hiting clears.
		if ((ZouweiTimer += Time.deltaTime) >= 0.5f && !Hiting && HP > 0) {
			ZouweiRD = Random.Range (0, 3);
			Debug.Log ("ZouweiRD " + ZouweiRD);
			if (ZouweiRD == 0) {
				Zouwei = 0f;
			}

			if (ZouweiRD == 1) {
				Zouwei = -0.6f;
			}

			if (ZouweiRD == 2) {
				Zouwei = 0.6f;
			}

			ZouweiTimer = 0f;
		}

		// Forward motion comes from velocity. Sideways motion is applied directly to position
		// below so the clamp can hold it.
		GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;
		// Example: x = 2.44, Zouwei = 0.6, deltaTime = 0.02 gives 2.452, which is clamped to 2.45.
		GetComponent<Rigidbody> ().position = new Vector3 (
			Mathf.Clamp (GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2),
			GetComponent<Rigidbody> ().position.y, 
			GetComponent<Rigidbody> ().position.z
		);

	
        Debug.Log("NPCHP" + HP);
	}


	void OnTriggerEnter(Collider other)
	{//被攻击
        
        // All four tag branches follow one pattern. Roll Gj for a hit, then roll Bj for a crit.
        // The two Bj branches exclude each other, so a landed hit applies exactly one of them. The
        // TextMesh on the HPxianshi prefab is set before Instantiate so the clone carries the
        // number and its colour.
        if (other.gameObject.tag == "HitPt"&&HP>0)
        {		Gj = Random.Range (0, 101);
				// Example: with Player.HitRate 80, rolls 0..80 hit, which is 81 of 101 values.
				if (Gj <= Player.HitRate) {

					Bj = Random.Range (0, 101);
					if (Bj > Player.Crit) {
						HP = HP - Player.PtAttack;
						ADMinotaur.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
		
					// A crit deals 1.5 times the attack, truncated: PtAttack 25 gives (int)37.5 =
					// 37. It is shown in orange, while normal hits are red.
					if (Bj <= Player.Crit) {
						HP = HP - (int)(Player.PtAttack * 1.5);
						ADMinotaur.Play ("BeHit");
						HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
						HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString ();
						Instantiate (HPxianshi, transform.position, Quaternion.identity);
					}
				}	

				if (Gj > Player.HitRate) {//未命中
					HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
					HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}


			// Hits and misses both set BeHiting and reset Behittimer, so each contact restarts the
			// 0.3 s stagger.
			BeHiting = true;
			Behittimer = 0f;
		}
    	
		if (other.gameObject.tag == "HitJN1"&&HP>0)
        {
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.JN1Attack;
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}

				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN1Attack * 1.5);
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
			}	

			if (Gj > Player.HitRate) {//未命中
				HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}
        		BeHiting = true;
				Behittimer = 0f;
        }
		// JN2jz is spawned only on a landed hit, never on a miss.
		if (other.gameObject.tag == "HitJN2"&&HP>0) 
        {
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.JN2Attack;
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN2jz, transform.position, transform.rotation);
				}

				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN2Attack * 1.5);
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN2jz, transform.position, transform.rotation);
				}
			}	

			if (Gj > Player.HitRate) {//未命中
				HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}	
				BeHiting = true;
				Behittimer = 0f;
		
        }
		
		// Same as HitJN2, using JN3Attack and the JN3jz effect.
		if (other.gameObject.tag == "HitJN3"&&HP>0) 
        {
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.JN3Attack;
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);
				}

				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN3Attack * 1.5);
					ADMinotaur.Play ("BeHit");
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);
				}        
			}	

			if (Gj > Player.HitRate) {//未命中
				HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (HPxianshi, transform.position, Quaternion.identity);
			}	
				BeHiting = true;
			
				Behittimer = 0f;
        }
    }


    void OnTriggerExit(Collider other)
    {
        // Leaving the target clears Hiting, which lets the stagger and wander logic in Update run
        // again, and clears the shared CbBehit flag.
        if (other.gameObject.tag == "Chengbao")
        {
            
            Hiting = false;
			CbBehit.CbifBehit = false;
		}
    }

    void OnTriggerStay(Collider other)
    {//攻击
        // Contact halts both forward and sideways movement every frame the enemy stays inside the
        // trigger.
        if (other.gameObject.tag == "Chengbao"&&HP>0)
        {
            
			MoveSpeed = 0f;
			Zouwei = 0f;
            

            if (HP>0)
            {
            	// HitCd starts at 0, so the first strike lands 1.3 s after contact.
            	if ((HitCd = HitCd + Time.deltaTime) >= 1.3f)
            	{
				ADMinotaur.Play("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
				// Damage is ATK minus Player.Def, kept within [1, ATK]. ATK 31 against Def 40
				// gives -9, raised to 1.
				Player.HpDown =Player.HpDown- (Mathf.Clamp(ATK - Player.Def, 1 , ATK))  ;
					HitCd = 0f;
					Debug.Log(Player.HpDown);
					Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
            	}
            }
        }
    }

}
