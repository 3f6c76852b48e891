/*
 * Drives one elite falling enemy that descends, drifts sideways at random within an x range, takes
 * damage from player hit triggers, and strikes on a cooldown while touching the object tagged
 * Chengbao. Start scales HP and ATK with Game.level. The trigger callbacks set HP, Hiting and
 * BeHiting, which Update converts each frame into MoveSpeed and Zouwei before writing the
 * Rigidbody's velocity and clamped x position. At HP zero or below, the collider is destroyed, and
 * after three seconds NPC.NPCdead is decremented, rewards are added to Game and the object is
 * destroyed.
 */
using UnityEngine;

public class NpcFallenAngel : MonoBehaviour {

	/// <summary>
	/// Start replaces any Inspector value; Update treats zero or less as death.
	/// </summary>
	public int HP;//NPC血量
	private int 	ATK;
	private float HitCd;
	private float BeHitCd;
	public GameObject FallenAngel;
	private Animator ADFallenAngel;
	/// <summary>
	/// Accumulates only after death; reaching 3 seconds pays out and destroys the object.
	/// </summary>
	private float Deadtimer=0;
	private float Behittimer;
	/// <summary>
	/// True from the first strike in OnTriggerStay until OnTriggerExit sees Chengbao; it freezes
	/// the fall and blocks new drift rolls.
	/// </summary>
	private bool Hiting=false;
	/// <summary>
	/// Raised by every player hit, including misses, and cleared by Update after 0.3 s of recovery.
	/// </summary>
	private bool BeHiting=false;

	private int ZouweiRD;//走位随机数
	/// <summary>
	/// Sideways speed per second: 0, -1 or 1.
	/// </summary>
	private float Zouwei;//走位
	private float ZouweiTimer;

	private int Gj;
	private int Bj;
	public GameObject NpcHit1;
	public GameObject Hitdian;//受击点

	public GameObject HPxianshi;//NPC的血显示

	public GameObject JN2jz;//技能2打击点
	public GameObject JN3jz;//技能3打击点

	/// <summary>
	/// The negative value, times transform.up, moves the NPC against its up axis.
	/// </summary>
	private float MoveSpeed = -0.8f;//下落速度
	private float bian1 = -2.45f;//Npc活动边缘1(最左边)
	private float bian2 = 2.45f;//Npc活动边缘2（最右边）
	// Use this for initialization
	void Start () {
		Game.NpcName = "[精英] 堕天使";
		ADFallenAngel = FallenAngel.GetComponent<Animator> ();
		// Example: Game.level 2 gives HP 50 + 18*2*2 = 122 and ATK 10 + 12*2 = 34.
		HP = 50 + 18 * Game.level * Game.level;//NPC血量，受等级影响
		ATK = 10 + 12 * Game.level;
	}
	
	// Update is called once per frame
	void Update () {

		//NPC血量低于0就死亡
		if (HP <= 0) {
			// Repeats every frame while HP <= 0; the HP > 0 checks elsewhere stop further hits,
			// drift and strikes.
			ADFallenAngel.Play ("Dead");//更换死亡动画
			CbBehit.CbifBehit = false;//主角成宝通关受击Buff清零
			Debug.Log("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed=0;
			Zouwei=0;
			Destroy (this.gameObject.GetComponent<Collider> ());//删除NPC碰撞体，防止在播放死亡动画期间产生碰撞
			Deadtimer += Time.deltaTime;
			// Destroy ends the object, so this payout runs once; at level 2 it adds 10 diamonds
			// and 3500 gold.
			if (Deadtimer >= 3) {
				NPC.NPCdead--;
				Game.Diamonds += 10;
				Game.Gold += 1750 * Game.level;
				Destroy (this.gameObject);

			}
		}

		//受击死亡动画时，暂时停止下落
		if (BeHiting == true && HP > 0) {
			// While attacking, Behittimer does not advance, so recovery waits until Hiting is
			// cleared.
			if (Hiting == false) {
				Behittimer += Time.deltaTime;
				// This is the only place that restores MoveSpeed to -0.8 after a stun or an attack
				// set it to 0.
				if (Behittimer >= 0.3f) {
					BeHiting = false;
					MoveSpeed = -0.8f;
				} else {
					MoveSpeed = 0;
				}
			} else {
				MoveSpeed = 0;
			}
		}
		
		//NPC走位
		ZouweiTimer += Time.deltaTime;
		// The timer is not reset while attacking, so a new direction is rolled as soon as Hiting
		// clears.
		if (ZouweiTimer >= 0.3f) {
			if (Hiting==false && HP>0) {
				// The upper bound 3 is exclusive, so the roll is 0, 1 or 2.
				ZouweiRD = Random.Range (0, 3);
				Debug.Log ("ZouweiRD " + ZouweiRD);//走位随机数
				if (ZouweiRD == 0) {
					Zouwei = 0;//左右位不动
				}
				if (ZouweiRD == 1) {
					Zouwei = -1;//左走位
				}
				if (ZouweiRD == 2) {
					Zouwei = 1;//右走位
				}
				ZouweiTimer = 0;
			}
		}
		
		//向下移动速度
		this.GetComponent<Rigidbody> ().velocity = this.transform.up * MoveSpeed;
		
		//NPC走位控制
		GetComponent<Rigidbody> ().position =  new Vector3(Mathf.Clamp (GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody> ().position.y, GetComponent<Rigidbody> ().position.z);
		Debug.Log ("NPCHP" + HP);//NPC血量

	}




	//----------------------伤害和受击处理-----------------------------//
	void OnTriggerEnter(Collider other)
	{
		//判定普通攻击击中问题,并且扣血
		if (other.gameObject.tag == "HitPt" && HP >0) {
			// At most one tag block runs per contact. Gj ranges over 0 to 100 inclusive, so
			// HitRate 80 lands on 81 of the 101 values.
			Gj = Random.Range (0, 101); //生成0-100的随机整数给Gj
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);//生成0-100的随机整数给Bj
				// Exactly one of the two Bj checks applies. A crit deals 1.5x truncated damage;
				// for example, PtAttack 9 deals 13.
				if (Bj > Player.Crit) {
					HP = HP - Player.PtAttack;
					ADFallenAngel.Play ("BeHit");//更换被击动画
					// The HPxianshi object is edited before cloning, so the clone carries this
					// color and text.
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f); //HP损失显示，红色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				}
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.PtAttack*1.5);
					ADFallenAngel.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f); //HP损失显示，橙色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.PtAttack*1.5)).ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				}
			}
			if (Gj > Player.HitRate) {
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f); //MISS!!!显示，蓝色
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}
			// Also set on a miss, restarting the 0.3 s pause each time.
			BeHiting = true;
			Behittimer=0;

		}

		//判定技能击中问题,并且扣血
		if (other.gameObject.tag == "HitJN1" && HP >0) {
			// Same hit and crit rules, using Player.JN1Attack.
			Gj = Random.Range (0, 101); //生成0-100的随机整数给Gj
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);//生成0-100的随机整数给Bj
				if (Bj > Player.Crit) {
					HP = HP - Player.JN1Attack;
					ADFallenAngel.Play ("BeHit");//更换被击动画
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f); //HP损失显示，红色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				}
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN1Attack*1.5);
					ADFallenAngel.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f); //HP损失显示，橙色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN1Attack*1.5)).ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
				}
			}
			if (Gj > Player.HitRate) {
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f); //MISS!!!显示，蓝色
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}

			BeHiting = true;
			Behittimer=0;

		}
		if (other.gameObject.tag == "HitJN2" && HP >0) {
			Gj = Random.Range (0, 101); //生成0-100的随机整数给Gj
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);//生成0-100的随机整数给Bj
				if (Bj > Player.Crit) {
					HP = HP - Player.JN2Attack;
					ADFallenAngel.Play ("BeHit");//更换被击动画
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f); //HP损失显示，红色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					// Spawned only when the roll hits.
					Instantiate (JN2jz, transform.position, transform.rotation);//生成技能2打击点
				}
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN2Attack*1.5);
					ADFallenAngel.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f); //HP损失显示，橙色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN2Attack*1.5)).ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN2jz, transform.position, transform.rotation);
				}
			}
			if (Gj > Player.HitRate) {
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f); //MISS!!!显示，蓝色
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}

			// Pushes the NPC up 0.2 units on hit or miss.
			GetComponent<Rigidbody> ().position =  new Vector3(GetComponent<Rigidbody> ().position.x, GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer=0;

		}
		if (other.gameObject.tag == "HitJN3" && HP >0) {
			Gj = Random.Range (0, 101); //生成0-100的随机整数给Gj
			if (Gj <= Player.HitRate) {
				Bj = Random.Range (0, 101);//生成0-100的随机整数给Bj
				if (Bj > Player.Crit) {
					HP = HP - Player.JN3Attack;
					ADFallenAngel.Play ("BeHit");//更换被击动画
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f); //HP损失显示，红色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);//生成技能3打击点
				}
				if (Bj <= Player.Crit) {
					HP = HP - (int)(Player.JN3Attack*1.5);
					ADFallenAngel.Play ("BeHit");
					this.HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f); //HP损失显示，橙色
					this.HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN3Attack*1.5)).ToString ();
					Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
					Instantiate (JN3jz, transform.position, transform.rotation);//生成技能3打击点
				}
			}
			if (Gj > Player.HitRate) {
				this.HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f); //MISS!!!显示，蓝色
				this.HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
				Instantiate (this.HPxianshi, transform.position, Quaternion.identity);
			}

			// Same 0.2 upward push as skill 2.
			GetComponent<Rigidbody> ().position =  new Vector3(GetComponent<Rigidbody> ().position.x, GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer=0;

		}
	}

	//----------------------伤害和受击处理-----------------------------//
	void OnTriggerExit(Collider other)
	{
		//NPC扣血后离开成宝时，允许扣血
		if (other.gameObject.tag == "Chengbao"){
			// HitCd keeps its value here, so a fresh contact can strike before a full 0.7 s.
			Hiting=false;
			CbBehit.CbifBehit=false;
		}
	}


	void OnTriggerStay(Collider other)
	{
		//NPC击中成宝
		if (other.gameObject.tag == "Chengbao" && HP >0) {
			// While touching Chengbao, both speeds are held at 0; MoveSpeed only returns to -0.8
			// through stun recovery in Update.
			MoveSpeed=0;
			Zouwei=0;
			//NPC扣血 
			if (HP > 0) {
				HitCd += Time.deltaTime;
				// This cooldown is shorter than the ordinary NPC's; from 0, the first strike comes
				// 0.7 s into contact.
				if (HitCd >= 0.7f) {
					ADFallenAngel.Play("Hit");//切换到攻击动画
					Hiting=true;
					CbBehit.CbifBehit=true;//主角成宝通过Buff
					// Damage is ATK minus Player.Def, clamped to the range 1 to ATK: ATK 34
					// against Def 10 deals 24, and against Def 50 deals 1.
					Player.HpDown -= Mathf.Clamp (ATK - Player.Def, 1, ATK);
					HitCd = 0;
					Debug.Log (Player.HpDown);
					// NpcHit1 appears at the Hitdian transform on each strike.
					Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
				}
			}
		}
	}
		
}
