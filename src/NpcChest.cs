/*
 * Drives a chest target whose HP scales with Game.level. There is no hit roll: each trigger of the
 * four hit tags lands, and only a crit roll chooses between normal and 1.5x damage. Update removes
 * it after 30 seconds if it is still unopened. Otherwise, once HP reaches zero, Update plays ON,
 * drops the collider, and after 3 seconds adds gold, decrements NPC.NPCdead and destroys it.
 */
using UnityEngine;

public class NpcChest : MonoBehaviour {
	private int HP;
	private float Lifetimer;
	public GameObject Chest;
	private Animator ADChest;
	private float Deadtimer;
	private float Behittimer;
	private bool Hiting;
	private bool BeHiting;
	
	int Bj;
	
	//碰撞盒显示血量
	public GameObject HPxianshi;
	
	public GameObject JN2jz;
	
	
	public GameObject JN3jz;
	
	public GameObject Baozha;
	
	
	
	// Use this for initialization
	void Start () {
		Game.NpcName = "宝箱";
		ADChest = Chest.GetComponent<Animator>();
		// At level 3, HP is 100 + 90 = 190.
		HP = 100 + 10 * Game.level * Game.level;
	}
	
	// Update is called once per frame
	void Update () {
		
		//宝箱消失
		if ((Lifetimer += Time.deltaTime) >= 30 && HP > 0) {
			// Expiry only takes an unopened chest. Destroy takes effect at frame end, so transform
			// is still valid for the explosion spawned below.
			NPC.NPCdead--;
			Destroy (gameObject);
			GameObject Baozhaclone1 = (GameObject)Instantiate (this.Baozha, transform.position, transform.rotation);
		}
		
		// Once HP is gone, removing the collider stops further hits, and Deadtimer gives ON 3
		// seconds before payout. Gold is 2888 per level, for example 8664 at level 3.
		if (HP <= 0) {
			ADChest.Play("ON");
			Debug.Log ("NPC.NPCdead" + NPC.NPCdead);
			Destroy (gameObject.GetComponent<Collider> ());
			
			if ((Deadtimer += Time.deltaTime) >= 3) {
				
				NPC.NPCdead--;
				
				//UI界面金币变化
				Game.Gold += 2888 * Game.level;
				Destroy (gameObject);
			}
		}
		
		
		if (BeHiting && HP > 0 && !Hiting ) {
			
			// The hit flag clears 0.5 s after Behittimer was last reset, by the last hit.
			if ((Behittimer += Time.deltaTime) >= 0.5f) {
				BeHiting = false;
				
			}
		}
		
		
		
		
		
		
		
		
	}
	
	
	
	
	
	void OnTriggerEnter(Collider other){
		
		
		
		//共用碰撞盒
		if (other.gameObject.tag == "HitPt" && HP > 0) {
			
			// Bj from 0 to 100 crits when Bj <= Player.Crit, so Crit 20 crits 21 times in 101.
			// Crit damage truncates, so PtAttack 15 deals 22.
			Bj = Random.Range (0, 101);
			if (Bj > Player.Crit) {
				
				// HPxianshi's TextMesh is edited before Instantiate so each copy shows this hit's
				// amount: red for normal, orange for crits.
				HP = HP - Player.PtAttack;
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}
			
			if (Bj <= Player.Crit) {
				
				HP = HP - (int)(Player.PtAttack * 1.5);
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}
			
			
			
			
			
			
			
			// Restarts the 0.5 s window that Update counts down.
			BeHiting = true;
			Behittimer = 0;
			
			
			
		} 
		
		
		// Same as HitPt but with Player.JN1Attack.
		if (other.gameObject.tag == "HitJN1" && HP > 0) {
			
			
			Bj = Random.Range (0, 101);
			if (Bj > Player.Crit) {
				
				HP = HP - Player.JN1Attack;
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}
			
			if (Bj <= Player.Crit) {
				
				HP = HP - (int)(Player.JN1Attack * 1.5);
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}
			
			
			
			
			
			
			BeHiting = true;
			Behittimer = 0;
			
			
		} 
		
		
		
		// Uses Player.JN2Attack and also spawns JN2jz on either outcome. Unlike the other enemy,
		// the chest is not pushed.
		if (other.gameObject.tag == "HitJN2" && HP > 0) {
			
			
			Bj = Random.Range (0, 101);
			if (Bj > Player.Crit) {
				
				HP = HP - Player.JN2Attack;
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				GameObject JN2jz1 = (GameObject)Instantiate (JN2jz, transform.position, transform.rotation);
				
			}
			
			if (Bj <= Player.Crit) {
				
				HP = HP - (int)(Player.JN2Attack * 1.5);
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				GameObject JN2jz1 = (GameObject)Instantiate (JN2jz, transform.position, transform.rotation);
				
			}
			
			
			
			BeHiting = true;
			Behittimer = 0;
			
		} 
		
		
		
		
		// Same pattern with Player.JN3Attack and the JN3jz effect.
		if (other.gameObject.tag == "HitJN3" && HP > 0) {
			
			
			Bj = Random.Range (0, 101);
			if (Bj > Player.Crit) {
				
				HP = HP - Player.JN3Attack;
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				GameObject JN3jz1 = (GameObject)Instantiate (JN3jz, transform.position, transform.rotation);
				
			}
			
			if (Bj <= Player.Crit) {
				
				HP = HP - (int)(Player.JN3Attack * 1.5);
				ADChest.Play ("BeHit");
				
				//最后面是指位置
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
				this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString ();
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				GameObject JN3jz1 = (GameObject)Instantiate (JN3jz, transform.position, transform.rotation);
				
				
			}
			
			
			BeHiting = true;
			Behittimer = 0;
			
		} 
		
		}
	
	}
