/*
 * Runs a slower, tougher enemy with the same move, drift, hit-roll and attack loop as the other
 * enemy script, but it spawns baozha when it dies. Start scales HP and ATK from Game.level. Update
 * handles a 1 second death countdown, a 1 second stagger and a drift roll every 0.2 seconds, then
 * writes Rigidbody velocity and clamped x. OnTriggerEnter applies player attack damage and starts
 * the stagger. OnTriggerStay attacks the Chengbao trigger every 0.7 seconds, and OnTriggerExit
 * clears Hiting and the shared CbBehit.CbifBehit flag.
 */
using UnityEngine;
public class _SwampWorm : MonoBehaviour {
	public int HP;//生命值
	private int ATK;
	/// <summary>
	/// Accumulates time inside the Chengbao trigger; 0.7 fires an attack and resets it, and exit
	/// leaves it unchanged.
	/// </summary>
	private float HitCd;//攻击间隔
	private float BeHitCd;//被击间隔
	public GameObject SwampWorm;
	
	private Animator ADSwampWorm;
	/// <summary>
	/// Negative, so the worm moves against transform.up; it is zeroed while staggered, attacking or
	/// dead.
	/// </summary>
	private float MoveSpeed = -0.5f;//移动速度
	private float Deadtimer;
	private float Behittimer;
	private bool Hiting;
	private bool BeHiting;
	private int ZouweiRD;
	/// <summary>
	/// Sideways x speed, one of 0, -0.5 or 0.5, re-rolled every 0.2 seconds.
	/// </summary>
	private float Zouwei;
	private float ZouweiTimer;
	
	private int  Gj;
	private int  Bj;

	/// <summary>
	/// Only x is clamped to this range when the drift is applied.
	/// </summary>
	private float bian1 = -2.45f;
	private float bian2 = 2.45f;

	public GameObject NpcHit1;//伤害特效
	public GameObject Hitdian;
	/// <summary>
	/// Template edited before each Instantiate; the clone keeps the text and color set just before
	/// it.
	/// </summary>
	public GameObject HPxianshi;
	/// <summary>
	/// Object spawned at the worm's position when the death countdown ends.
	/// </summary>
	public GameObject baozha;

	public GameObject JN2jz;
	public GameObject JN3jz;
	
	void Start () {
		ADSwampWorm = SwampWorm.GetComponent<Animator>();
		// Level 2 gives 50 + 10*4 = 90 HP and ATK 8 + 4*2 = 16.
		HP = 50 + 10 * Game.level * Game.level;
		ATK = 8 + 4 * Game.level;
	}
	
	void Update () {
		// Taken every frame once HP drops to 0 or below; the living branches below all require HP
		// > 0.
		if (HP <= 0) {
			ADSwampWorm.Play("Dead");
			CbBehit.CbifBehit = false;
			Debug.Log ("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed = 0;
			Zouwei = 0;
			// Removing the collider stops more trigger callbacks during the death delay.
			Destroy(GetComponent<Collider>());
			Deadtimer += Time.deltaTime;
			if (Deadtimer >= 1f) {
				Instantiate(baozha,transform.position,transform.rotation);
				// Reduces ATK by Def with a minimum of 1, then multiplies by 10: ATK 12 against
				// Def 5 gives 7*10 = 70. It is written to a static right after the Instantiate, so
				// it holds the last worm's value.
				Baozha.baozhaATK = Mathf.Clamp(ATK-Player.Def,1,ATK)*10;
				Destroy(gameObject);
			}
		}
		// The worm stays still for 1 second after the last hit. The timer is frozen while Hiting,
		// so the pause outlasts an attack.
		if (BeHiting == true && HP > 0) {
			if (Hiting == false) {
				Behittimer += Time.deltaTime;
				if (Behittimer >= 1f) {
					BeHiting = false;
					MoveSpeed = -0.5f;
				} else {
					MoveSpeed = 0;
				}
			} else {
				MoveSpeed = 0;
			}
		}
		ZouweiTimer += Time.deltaTime;
		// Skipped while attacking, so the drift stays at the 0 set by OnTriggerStay.
		if (ZouweiTimer >= 0.2f && Hiting == false && HP>0) {
			ZouweiRD = Random.Range(0,3);
			Debug.Log("ZouweiRD "+ZouweiRD);
			if(ZouweiRD == 0){
				Zouwei = 0;
			}
			if(ZouweiRD == 1){
				Zouwei = -0.5f;
			}
			if(ZouweiRD == 2){
				Zouwei = 0.5f;
			}
			ZouweiTimer = 0;
		}
		
		GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
		// Example: x = -2.44, Zouwei = -0.5, deltaTime = 0.04 gives -2.46, which is clamped to
		// -2.45.
		GetComponent<Rigidbody>().position = new Vector3 (Mathf.Clamp (GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
		Debug.Log ("NPCHP"+HP);
	}
	
	void OnTriggerEnter(Collider other){
	if (other.gameObject.tag == "HitPt" && HP>0) {//普通攻击

			// Gj runs from 0 to 100 inclusive; a hit needs Gj <= HitRate, so HitRate 100 always
			// hits.
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				// Exactly one of the two Bj branches runs on a hit.
				if(Bj > Player.Crit){
					HP = HP - Player.PtAttack;
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.PtAttack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
				if(Bj <= Player.Crit){
					// The 1.5x crit is cast to int: JN-free PtAttack 9 gives (int)13.5 = 13.
					HP = HP - (int)(Player.PtAttack*1.5);
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.PtAttack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			// Set on hit or miss alike, restarting the 1 second stagger.
			BeHiting = true;
			Behittimer = 0;
		}

		if (other.gameObject.tag == "HitJN1" && HP>0) {

			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN1Attack;
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN1Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN1Attack*1.5);
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN1Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}
			
			BeHiting = true;
			Behittimer = 0;
		}

		// A hit also spawns JN2jz, and the worm is pushed 0.2 along world y after the roll whether
		// it hit or missed.
		if (other.gameObject.tag == "HitJN2" && HP>0) {

			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN2Attack;
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN2Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN2Attack*1.5);
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN2Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}
			GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
		}

		// Same as the HitJN2 branch, using JN3Attack and JN3jz.
		if (other.gameObject.tag == "HitJN3" && HP>0) {

			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate){
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit){
					HP = HP - Player.JN3Attack;
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN3Attack.ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){
					HP = HP - (int)(Player.JN3Attack*1.5);
					ADSwampWorm.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);//渐变颜色
					this.HPxianshi.GetComponent<TextMesh>().text = "-"+((int)(Player.JN3Attack*1.5)).ToString();//修改字符
					Instantiate(this.HPxianshi, transform.position, Quaternion.identity);//生成血量变化文字
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);//渐变颜色
				this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";//修改字符
				Instantiate(this.HPxianshi, transform.position, Quaternion.identity);
			}

			GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y+0.2f,GetComponent<Rigidbody>().position.z);
			BeHiting = true;
			Behittimer = 0;
		}
	}
	
	void OnTriggerStay(Collider other){
		// While inside the Chengbao trigger the worm stops drifting and moving and attacks on a
		// 0.7 second cycle.
		if (other.gameObject.tag == "Chengbao" && HP>0) {
			MoveSpeed = 0;
			Zouwei = 0;
			if(HP>0){ 
				HitCd += Time.deltaTime;
				if (HitCd >= 0.7f) {
					ADSwampWorm.Play("Hit");
					Hiting = true;
					CbBehit.CbifBehit = true;
					
					// Damage is clamped between 1 and ATK: ATK 12 against Def 20 deals 1.
					Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);//按照ATK的伤害
					
					HitCd = 0;
					Debug.Log(Player.HpDown);
					Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		// Clears the attack flags so the drift roll and stagger timer in Update run again.
		if (other.gameObject.tag == "Chengbao") {//触发器名字
			Hiting = false;
			CbBehit.CbifBehit = false;
		}
	}
}
