/*
 * Drives one enemy. Start scales its HP and attack from Game.level, and Update moves it along its
 * negative up axis with a random sideways drift whose x is clamped. OnTriggerEnter resolves player
 * hits by tag, using a hit roll and then a crit roll, and sets a stagger that Update reads to hold
 * it still. Staying on a Chengbao-tagged object stops it and makes it strike Player.HpDown at
 * intervals, sharing the CbBehit.CbifBehit flag. At zero HP it plays Dead, loses its collider, and
 * after 3 seconds pays rewards, decrements NPC.NPCdead and destroys itself.
 */
using UnityEngine;

public class NpcCeratops : MonoBehaviour {
	public int HP;
	private int ATK;
	private float HitCd;
	private float BeHitCd;
	public GameObject Ceratops;
	private Animator ADCeratops;
	private float Deadtimer;
	private float Behittimer;
	/// <summary>
	/// Negative, so the velocity set in Update points along -transform.up. It is zero while
	/// staggered or in contact with Chengbao, and becomes -0.8 once a stagger ends.
	/// </summary>
	private float MoveSpeed = -0.6f;
	/// <summary>
	/// Set when a strike on Chengbao lands and cleared only on exit. While it is set, Update
	/// neither rerolls the drift nor counts down the stagger.
	/// </summary>
	private bool Hiting;
	private bool BeHiting;
	private int ZouweiRD;
	/// <summary>
	/// Added to x each frame as 0, -1.2 or 1.2 per second. At x 2.4 with 1.2 and deltaTime 0.1, x
	/// becomes 2.52 and is clamped to 2.45.
	/// </summary>
	private float Zouwei;
	private float ZouweiTimer;
	
	/// <summary>
	/// Both rolls are 0 to 100 inclusive: Gj is compared with Player.HitRate and Bj with
	/// Player.Crit.
	/// </summary>
	int Gj;
	int Bj;
	
	//碰撞盒显示血量
	public GameObject NpcHit1;
	public GameObject Hitdian;
	
	
	
	public GameObject HPxianshi;
	
	public GameObject JN2jz;
	
	
	public GameObject JN3jz;
	
	
	
	
	//碰撞盒边距
	float bian1 = -2.45f;
	float bian2 = 2.45f;
	
	
	// Use this for initialization
	void Start () {
		Game.NpcName = "角龙";
		ADCeratops = Ceratops.GetComponent<Animator>();
		// HP grows with the square of the level and attack grows linearly: at level 2, HP is 70
		// and ATK is 14.
		HP = 30 + 10 * Game.level * Game.level;
		ATK = 6 + 4 * Game.level;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame until the object is destroyed. Removing the collider ends further
		// trigger callbacks, so no more hits or strikes occur.
		if (HP <= 0) {
			ADCeratops.Play("Dead");
			CbBehit.CbifBehit = false;
			Debug.Log ("NPC.NPCdead" + NPC.NPCdead);
			MoveSpeed = 0;
			Zouwei = 0;
			Destroy (gameObject.GetComponent<Collider> ());
			
			// Deadtimer only advances here, so the Dead animation has 3 seconds before rewards and
			// destruction.
			if ((Deadtimer += Time.deltaTime) >= 3) {
				
				NPC.NPCdead--;
				//UI界面钻石变化
				Game.Diamonds += 3;
				//UI界面金币变化
				Game.Gold += 687 * Game.level;
				Destroy (gameObject);
			}
		}
		
		
		// Because of the short-circuit, Behittimer only advances while Hiting is false, so a
		// staggered NPC that is striking stays at zero speed.
		if (BeHiting && HP > 0) {
			if (!Hiting && (Behittimer += Time.deltaTime) >= 0.3f) {
				BeHiting = false;
				MoveSpeed = -0.8f;
			} else {
				MoveSpeed = 0;
			}
			
		}
		
		
		
		// Random.Range(0, 3) yields 0, 1 or 2 with equal chance, mapped below to the three drift
		// speeds.
		if ((ZouweiTimer += Time.deltaTime) >= 0.2f && !Hiting && HP > 0) {
			
			ZouweiRD = Random.Range (0, 3);
			Debug.Log ("ZouweiRD " + ZouweiRD);
			if (ZouweiRD == 0) {
				Zouwei = 0;
			}
			if (ZouweiRD == 1) {
				Zouwei = -1.2f;
			}
			if (ZouweiRD == 2) {
				Zouwei = 1.2f;
			}
			ZouweiTimer = 0;
			
		}
		
		
		
		
		
		//移动：刚体位置移动  的速度  乘以  下方  这个移动方向
		GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
		//刚体位置始终在屏幕内
		GetComponent<Rigidbody>().position = new Vector3 (Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime,bian1,bian2), GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z);
		Debug.Log ("NPCHP" + HP);
		
	}
	
	
	
	//碰撞机制  对象名字“other”
	void OnTriggerEnter(Collider other){
		
		
		
		//共用碰撞盒
		if (other.gameObject.tag == "HitPt" && HP > 0) {
			
			
			// A hit lands when Gj <= HitRate, so HitRate 100 always lands and 70 lands 71 times in
			// 101. A landed hit crits when Bj <= Crit.
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					
					// HPxianshi's TextMesh is edited before Instantiate so the copy carries this
					// text: red for normal hits, orange for crits, cyan for a miss.
					HP = HP - Player.PtAttack;
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					
				}
				
				if (Bj <= Player.Crit) {
					
					// Crits truncate, so PtAttack 15 deals (int)22.5 = 22.
					HP = HP - (int)(Player.PtAttack * 1.5);
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					
				}
				
				
				
				
			}
			
			if (Gj > Player.HitRate) {
				
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				
			}
			
			
			// Set even on a miss, so every trigger of these tags restarts the 0.3 s stagger.
			BeHiting = true;
			Behittimer = 0;
			
			
			
		} 
		
		
		if (other.gameObject.tag == "HitJN1" && HP > 0) {
			
			
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					
					HP = HP - Player.JN1Attack;
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					
				}
				
				if (Bj <= Player.Crit) {
					
					HP = HP - (int)(Player.JN1Attack * 1.5);
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					
				}
				
				
			}
			
			if (Gj > Player.HitRate) {
				
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				
			}
			
			
			BeHiting = true;
			Behittimer = 0;
			
			
			
		} 
		
		
		
		// Like HitJN1 but with JN2Attack, plus a JN2jz effect on a landed hit and a 0.2 world-y
		// push that applies hit or miss.
		if (other.gameObject.tag == "HitJN2" && HP > 0) {
			
			
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					
					HP = HP - Player.JN2Attack;
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					GameObject JN2jz1 = (GameObject)Instantiate (JN2jz, transform.position, transform.rotation);
					
				}
				
				if (Bj <= Player.Crit) {
					
					HP = HP - (int)(Player.JN2Attack * 1.5);
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					GameObject JN2jz1 = (GameObject)Instantiate (JN2jz, transform.position, transform.rotation);
					
				}
				
				
			}
			
			if (Gj > Player.HitRate) {
				
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				
			}
			
			
			GetComponent<Rigidbody>().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y + 0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
			
		} 
		
		
		
		
		if (other.gameObject.tag == "HitJN3" && HP > 0) {
			
			
			Gj = Random.Range (0, 101);
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);
				if (Bj > Player.Crit) {
					
					HP = HP - Player.JN3Attack;
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					GameObject JN3jz1 = (GameObject)Instantiate (JN3jz, transform.position, transform.rotation);
					
				}
				
				if (Bj <= Player.Crit) {
					
					HP = HP - (int)(Player.JN3Attack * 1.5);
					ADCeratops.Play ("BeHit");
					
					//最后面是指位置
					
					
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1, 0.5f, 0);
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString ();
					GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					
					GameObject JN3jz1 = (GameObject)Instantiate (JN3jz, transform.position, transform.rotation);
					
					
				}
				
				
				
				
			}
			
			if (Gj > Player.HitRate) {
				
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0, 0.8f, 1);
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				GameObject HPclone = (GameObject)Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				
				
			}
			
			
			GetComponent<Rigidbody>().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y + 0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
			
		} 
		
		
		
		
		
		
		
	}
	
	
	/// <summary>
	/// Releases the strike state so Update resumes the drift and the stagger countdown.
	/// </summary>
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Chengbao") {
			Hiting = false;
			CbBehit.CbifBehit = false;
			
		}
		
		
		
	} 
	
	
	
	void OnTriggerStay(Collider other){
		
		// Contact zeroes both speeds on every callback. HitCd keeps its value after exit.
		if (other.gameObject.tag == "Chengbao" && HP > 0) {
			//角龙碰到城堡停止移动
			MoveSpeed = 0;
			Zouwei = 0;
			if (HP > 0) {
				if ((HitCd += Time.deltaTime) >= 0.6f) {
					ADCeratops.Play ("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					//设置血量最小值为1
					Player.HpDown -= Mathf.Clamp (ATK - Player.Def, 1, ATK);
					HitCd = 0;
					Debug.Log (Player.HpDown);
					
					
					// NpcHit1 spawns at the Hitdian marker's position and rotation.
					GameObject Hitdianclone = (GameObject)Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
					
					
					
					
				}
				
			}
		} 
		
		
		
	}
}
