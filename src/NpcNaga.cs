/*
 * Runs a stationary boss enemy: nothing in this code moves it. Its hit handling works like the
 * melee enemy's: roll for hit and crit, lower HP, and show floating text. The "BeHit" animation
 * plays only after 0.3 s with no new contact. HitCd drives a ranged volley that spawns _SwampWorm
 * and zhen at three points. FYtimer spawns FHZ once and then sets FY. Dead, Hiting, FY and FYtimer
 * are public static, so other scripts can read them and all instances share them. On death it pays
 * 100 Diamonds and 3888 Gold per level after 3 s.
 */
using UnityEngine;

public class NpcNaga : MonoBehaviour
{
    public int HP; //生命值
    private int ATK; //攻击力
	
    /// <summary>
    /// Counts up to 15 s between volleys. Start sets it to 10, so the first volley comes 5 s in.
    /// </summary>
    private float HitCd; //攻击间隔
    private float BeHitCd; //受击间隔
    
    public GameObject Naga;
	public GameObject HPxianshi;
	public GameObject JN2jz;
	public GameObject JN3jz;
	public GameObject _SwampWorm;
	public GameObject zhen;
	public GameObject Hitdian1;
	public GameObject Hitdian2;
	public GameObject Hitdian3;
	/// <summary>
	/// FY is set once FHZ has been spawned, which stops any further spawn. Start does not reset FY
	/// or FYtimer.
	/// </summary>
	public static bool FY;
    public GameObject FHZ;
	
    Animator ADNaga;
    float Deadtimer;
    float Behittimer;
    bool BeHiting;
	/// <summary>
	/// Set when a volley fires. While it is true, the delayed BeHit animation in Update is skipped.
	/// </summary>
	public static bool Hiting = false;
	public static float FYtimer;

	int Gj;
	int Bj;

    // Start is called before the first frame update
    void Start()
    {
        Game.NpcName = "[英雄] 蓝海娜迦";
        // Dead is static, so it is cleared here and set in the death branch of Update.
        Dead = false;
        ADNaga = Naga.GetComponent<Animator>();
        // At level 2, HP = 55 + 50*4 = 255.
        HP = 55 + (50 * Game.level * Game.level);
        HitCd= 10f;
    }
    public static bool Dead;
    // Update is called once per frame
    void Update()
    {
        // Dead is set before the 3 s timer ends, so readers of Naga.Dead see the boss as dead
        // during its death animation.
        if (HP <= 0 ) {
			ADNaga.Play ("Dead");
			CbBehit.CbifBehit = false;
			Dead = true;
			Debug.Log ("NPC.NPCdead" + NPC.NPCdead);
			Destroy (gameObject.GetComponent<Collider> ());
			if ((Deadtimer += Time.deltaTime) >= 3f) {
				
				NPC.NPCdead--;
				Game.Diamonds += 100;
				Game.Gold += 3888 * Game.level;
				Destroy (gameObject);
			}
		}
		

		// The reaction animation plays once 0.3 s have passed since the last contact, not on each
		// hit.
		if (BeHiting && HP > 0 && !Hiting)  {
			if ((Behittimer += Time.deltaTime) >= 0.3f) {
				ADNaga.Play ("BeHit");
				BeHiting = false;
			}
		}
			
		// Each volley spawns one _SwampWorm and one zhen at each of Hitdian1, Hitdian2 and
		// Hitdian3, so six objects in all.
		if ((HitCd += Time.deltaTime) >= 15f && HP > 0) {
				ADNaga.Play ("Hit");
             	Instantiate (_SwampWorm, Hitdian1.transform.position, Hitdian1.transform.rotation);
			 	Instantiate (_SwampWorm, Hitdian2.transform.position, Hitdian2.transform.rotation);
			 	Instantiate (_SwampWorm, Hitdian3.transform.position, Hitdian3.transform.rotation);
			    Instantiate (zhen, Hitdian1.transform.position, Hitdian1.transform.rotation);
			 	Instantiate (zhen, Hitdian2.transform.position, Hitdian2.transform.rotation);
			 	Instantiate (zhen, Hitdian3.transform.position, Hitdian3.transform.rotation);
			 	HitCd = 0f;
				Hiting = true;
			}

			// This check sits outside the volley branch and runs every frame. FYtimer passes 15 s
			// only once while FY stays false.
			if (!FY) {
				if ((FYtimer = FYtimer + Time.deltaTime) >= 15f && HP > 0) {
					Instantiate (FHZ, transform.position,transform.rotation);
					FY=true;
				}
			}
        
        Debug.Log("NPCHP" + HP);
    }


    void OnTriggerEnter(Collider other)
    {//被攻击
        
        // Unlike the melee enemy, this code does not play an animation on each hit.
        if (other.gameObject.tag == "HitPt"&&HP>0)
        {
			Gj = Random.Range (0, 101);
			// Hit chance is Player.HitRate + 1 out of 101. For example, a HitRate of 100 always
			// hits.
			if (Gj <= Player.HitRate) {
				
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.PtAttack;
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}


				// A crit deals (int)(PtAttack * 1.5); PtAttack 11 gives 16.
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.PtAttack * 1.5);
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
        	// Misses also reset Behittimer, which delays the BeHit animation by another 0.3 s.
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
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
				}
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN1Attack * 1.5);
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
		// Same roll; the JN2jz effect appears only on a landed hit.
		if (other.gameObject.tag == "HitJN2"&&HP>0) 
        {
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.JN2Attack;
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN2jz, transform.position, transform.rotation);
				}
		
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN2Attack * 1.5);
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
		
        // Same roll with JN3Attack; the JN3jz effect appears only on a landed hit.
        if (other.gameObject.tag == "HitJN3"&&HP>0)
        {
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					HP = HP - Player.JN3Attack;
					HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
					Instantiate (HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);
				}

				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN3Attack * 1.5);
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
}
