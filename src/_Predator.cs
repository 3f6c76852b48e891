/*
 * Drives one enemy that moves along its local up axis, drifts sideways at random, takes damage
 * from tagged player attack triggers and strikes any "Chengbao" trigger it stays inside. Start
 * scales HP and ATK from Game.level. Update then runs the death countdown, the stagger pause after
 * a hit and the sideways roll, and finally writes velocity and the clamped x to the Rigidbody.
 * OnTriggerEnter rolls hit and crit against Player stats and sets the stagger state that Update
 * reads. OnTriggerStay and OnTriggerExit toggle Hiting and the shared CbBehit.CbifBehit flag.
 */
using UnityEngine;

public class _Predator : MonoBehaviour {
	public int HP;//生命值
	private int ATK;
	/// <summary>
	/// Grows only while inside the Chengbao trigger; an attack fires once it reaches 0.8, then it
	/// resets to 0. Exit does not reset it, so a partial wait carries over to the next contact.
	/// </summary>
	private float HitCd;//攻击间隔
	private float BeHitCd;//被击间隔
	public GameObject Predator;
	
	private Animator ADPredator;
	/// <summary>
	/// Negative, so velocity points against transform.up; it is zeroed while staggered, attacking
	/// or dead.
	/// </summary>
	private float MoveSpeed = -0.8f;//移动速度
	private float Deadtimer;
	private float Behittimer;
	private bool Hiting;
	private bool BeHiting;
	private int ZouweiRD;
	/// <summary>
	/// Sideways x speed per second, re-rolled every 0.3 seconds from ZouweiRD.
	/// </summary>
	private float Zouwei;
	private float ZouweiTimer;
	
	private int  Gj;
	private int  Bj;

	/// <summary>
	/// X limits for the sideways drift; only x is clamped, y and z pass through unchanged.
	/// </summary>
	private float bian1 = -2.45f;
	private float bian2 = 2.45f;

	public GameObject NpcHit1;//伤害特效
	public GameObject Hitdian;
	/// <summary>
	/// Template whose TextMesh is rewritten before each Instantiate, so each clone carries the
	/// latest text and color.
	/// </summary>
	public GameObject HPxianshi;

	public GameObject JN2jz;
	public GameObject JN3jz;
	
	void Start () {
		ADPredator = Predator.GetComponent<Animator>();
		// Quadratic in level: level 2 gives 25 + 7*4 = 53 HP, while ATK grows linearly to 3 + 2*2
		// = 7.
		HP = 25 + 7 * Game.level * Game.level;
		ATK = 3 + 2 * Game.level;
	}
	
	void Update () {
		// Runs every frame once HP is 0 or less; the later blocks all test HP > 0, so this is the
		// only path a dead enemy takes.
		if (HP <= 0) {
			ADPredator.Play("Dead");
			CbBehit.CbifBehit = false;
			Debug.Log ("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed = 0;
			Zouwei = 0;
			// Without the collider no more trigger callbacks reach this enemy while it lingers.
			Destroy(GetComponent<Collider>());
			Deadtimer += Time.deltaTime;
			// The body stays for 3 seconds after death while the Dead animation plays.
			if (Deadtimer >= 3f) {
				Destroy(gameObject);
			}
		}
		// Stagger: for 0.5 seconds after the last hit MoveSpeed is held at 0, then restored. While
		// Hiting is true the timer does not advance, so the pause lasts through an attack.
		if (BeHiting == true && HP > 0) {
			if (Hiting == false) {
				Behittimer += Time.deltaTime;
				if (Behittimer >= 0.5f) {
					BeHiting = false;
					MoveSpeed = -0.8f;
				} else {
					MoveSpeed = 0;
				}
			} else {
				MoveSpeed = 0;
			}
		}
		ZouweiTimer += Time.deltaTime;
		// No new drift direction is rolled while attacking. Random.Range(0,3) gives 0, 1 or 2 with
		// equal chance: stop, left or right.
		if (ZouweiTimer >= 0.3f && Hiting == false && HP>0) {
			ZouweiRD = Random.Range(0,3);
			Debug.Log("ZouweiRD "+ZouweiRD);
			if(ZouweiRD == 0){
				Zouwei = 0;
			}
			if(ZouweiRD == 1){
				Zouwei = -0.4f;
			}
			if(ZouweiRD == 2){
				Zouwei = 0.4f;
			}
			ZouweiTimer = 0;
		}
		
		GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
		// Example: x = 2.44, Zouwei = 0.4, deltaTime = 0.05 gives 2.46, which is clamped to 2.45.
		GetComponent<Rigidbody>().position = new Vector3 (Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime,bian1,bian2),GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z);
		Debug.Log ("NPCHP"+HP);
	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "HitPt" && HP>0) {//普通攻击
			

			// The int Random.Range excludes its max, so Gj is 0 to 100; a HitRate of 80 hits on 81
			// of 101 values.
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				// The two Bj tests are complementary, so exactly one runs on each hit; Bj <= Crit
				// is the critical case.
				if(Bj > Player.Crit){
					HP = HP - Player.PtAttack;
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.PtAttack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
				if(Bj <= Player.Crit){
					// Crit damage is truncated: PtAttack 15 gives (int)22.5 = 22.
					HP = HP - (int)(Player.PtAttack*1.5);
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.PtAttack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "闪避";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			// Set even on a miss, so any contact restarts the 0.5 second stagger.
			BeHiting = true;
			Behittimer = 0;
		}

		if (other.gameObject.tag == "HitJN1" && HP>0) {
			
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN1Attack;
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN1Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN1Attack*1.5);
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN1Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "闪避";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			BeHiting = true;
			Behittimer = 0;
		}

		// Same roll as the other attacks, but a hit also spawns JN2jz, and the enemy is pushed 0.2
		// along world y whether the roll hits or misses.
		if (other.gameObject.tag == "HitJN2" && HP>0) {
			
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN2Attack;
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN2Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN2Attack*1.5);
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN2Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "闪避";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
		}

		// Mirrors the HitJN2 branch with JN3Attack and JN3jz.
		if (other.gameObject.tag == "HitJN3" && HP>0) {
			
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN3Attack;
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN3Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN3Attack*1.5);
					ADPredator.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN3Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "闪避";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
		}
	}
	
	void OnTriggerStay(Collider other){
		// While overlapping the Chengbao trigger the enemy stops and attacks every 0.8 seconds.
		if (other.gameObject.tag == "Chengbao" && HP>0) {
			MoveSpeed = 0;
			Zouwei = 0;
			if(HP>0){ 
				HitCd += Time.deltaTime;
				if (HitCd >= 0.8f) {
					ADPredator.Play("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					
					// Damage is ATK minus Def, clamped to at least 1: ATK 7 against Def 10 gives
					// -3, clamped to 1.
					Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);//按照ATK的伤害
					
					HitCd = 0;
					Debug.Log(Player.HpDown);
					Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		// Leaving the trigger clears both attack flags, so Update resumes drift rolls and the
		// stagger timer.
		if (other.gameObject.tag == "Chengbao") {//触发器名字
			Hiting = false;
			CbBehit.CbifBehit = false;
		}
	}
}
