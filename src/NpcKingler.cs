/*
 * Runs one melee enemy that advances against its local up axis and drifts randomly in x between
 * fixed bounds. It loses HP to player attack triggers and, while overlapping a Chengbao trigger,
 * repeatedly lowers the shared Player.HpDown. Start sets its stats from Game.level, and each
 * Update then handles death, the post-hit pause, the drift redraw and movement. The trigger
 * callbacks set BeHiting and Hiting, which Update reads to zero or restore MoveSpeed. Three
 * seconds after HP reaches zero it pays rewards into Game and destroys itself.
 */
using UnityEngine;
using System;

public class NpcKingler : MonoBehaviour {
	/****NPC****/
	public int HP; int ATK;
	float HitCd,BeHitCd;
	public GameObject Kingler;
	private Animator ADKingler;
	float Deadtimer;
	/// <summary>
	/// Negative, so the velocity transform.up * MoveSpeed points against the local up axis; it is
	/// set to 0 while paused, dead or touching the castle, and the hit-pause branch restores -0.3.
	/// </summary>
	float MoveSpeed=-0.3f;
	float Behittimer;
	bool Hiting,BeHiting;
	/// <summary>
	/// Zouwei is the sideways speed in x units per second (-1, 0 or 1) picked from ZouweiRD;
	/// ZouweiTimer counts toward the next redraw.
	/// </summary>
	int ZouweiRD;float Zouwei,ZouweiTimer;
	public GameObject NpcHit1; 
	public GameObject Hitdian;    //攻击点
	/******命中****/
	int Gj, Bj;
	/*******受击后UI显示******/
	public GameObject HPxianshi;
	/******技能3-1  命中效果*******/
	public GameObject JN2jz;
	/******技能4-1  命中效果*******/
	public GameObject JN3jz;
	/*****世界的边界*****/
	float bian1=-2.45f ,bian2=2.45f ;		

	void Start () {
		Game.NpcName="巨钳蟹";
		ADKingler = Kingler.GetComponent<Animator>();
		// HP grows with the square of the level and ATK linearly: level 2 gives HP 27+10*4=67 and
		// ATK 5+3*2=11.
		HP=27+10*Game.level*Game.level;
		ATK=5+3*Game.level;
	}
	void Update () {
		//——————巨钳蟹-死亡——————
		if (HP <= 0) {
			// This block runs on every frame from the first with HP<=0 until Deadtimer reaches 3
			// s; clearing CbBehit.CbifBehit and zeroing both speeds stop castle damage and motion
			// meanwhile.
			ADKingler.Play("Dead");
			CbBehit.CbifBehit=false;
			Debug.Log("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed =0; Zouwei=0;
			// Removing the collider ends trigger callbacks, so no further hits or castle strikes
			// register during the death delay.
			Destroy(gameObject.GetComponent<Collider>()); 
			Deadtimer += Time.deltaTime;
			if (Deadtimer >= 3) {
				// Rewards are paid on the frame the delay ends, right before the object is
				// destroyed: at level 2, Gold rises by 2096 and Diamonds by 3.
				NPC.NPCdead--;
				Game.Diamonds+=3;
				Game.Gold += 1048 * Game.level;
				Destroy(gameObject);
			}
		}


		// ——————NPC——受击——————

		if(BeHiting && HP>0){
			// While Hiting is set the enemy holds still; otherwise it holds still until 0.3 s pass
			// since the last hit, and since each hit resets Behittimer to 0, repeated hits keep it
			// frozen.
			if(!Hiting){
				Behittimer += Time.deltaTime;
				//被击中后抖动减少
				if(Behittimer >= 0.3f){
					BeHiting=false;
					MoveSpeed =-0.3f; }
				else{ MoveSpeed =0;}
			}
			else{ MoveSpeed =0;}
		}

		// —————随机走位—————
		ZouweiTimer+=Time.deltaTime;
		// Every 0.2 s, while alive and not striking, Random.Range(0,3) on ints yields 0, 1 or 2,
		// mapped to a drift of 0, -1 or 1.
		if (ZouweiTimer >= 0.2f && !Hiting && HP > 0) { 
			ZouweiRD=UnityEngine.Random.Range(0,3);  Debug.Log("ZouweiRD "+ZouweiRD);
			if(ZouweiRD==0){ Zouwei=0; }
			if(ZouweiRD==1){ Zouwei=-1; }
			if(ZouweiRD==2){ Zouwei=1; }
			ZouweiTimer=0;
		}

		//—————向前移动和走位—————
		gameObject.GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;    //敌人总是向前移动 
		// Drift writes the x position directly, clamped to bian1..bian2: at x=2.44 with Zouwei=1
		// and deltaTime 0.02, 2.46 becomes 2.45.
		gameObject.GetComponent<Rigidbody> ().position = new Vector3 (Mathf.Clamp (gameObject.GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2), gameObject.GetComponent<Rigidbody>().position.y,gameObject.GetComponent<Rigidbody> ().position.z);
		Debug.Log("NPCHP"+HP);
	}

	//————NPC碰撞检测器————
	void OnTriggerEnter(Collider other){

		//____ 点击普通攻击命中 ____
		if(other.gameObject.tag=="HitPt" && HP > 0){
			// Random.Range on ints excludes the upper bound, so Gj is 0..100 and HitRate 90 hits
			// on 91 of 101 rolls; Bj is rolled the same way against Player.Crit.
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					//普通攻击==英雄属性攻击力PtAttack
					HP=HP -Player.PtAttack;
					ADKingler.Play("BeHit");
					//命中数据显示在NPC头顶上
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					// HPxianshi is recolored and given the damage text before Instantiate clones
					// it, so the spawned copy shows this value.
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.PtAttack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				// Crit damage is the attack times 1.5, truncated to int for both HP and the label:
				// PtAttack 7 deals 10.
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					//暴击伤害数值 = 英雄属性攻击力PtAttack * 1.5
					HP=HP-(int)(Player.PtAttack*1.5);
					ADKingler.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.PtAttack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
			}
			//————如果大于命中 则miss
			if(Gj > Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			// Set even on a miss, so any HitPt contact pauses the advance for 0.3 s.
			BeHiting = true;
			Behittimer=0;
		}

		//____ 技能1命中 ____
		if(other.gameObject.tag=="HitJN1" && HP > 0){
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					HP=HP -Player.JN1Attack;
					ADKingler.Play("BeHit");
					//命中数据显示在NPC头顶上
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN1Attack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					HP=HP-(int)(Player.JN1Attack*1.5);
					ADKingler.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.JN1Attack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
			}
			//————如果大于命中 则miss
			if(Gj > Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			BeHiting = true;
			Behittimer=0;
		}


		//____ 技能3命中 ____
		if (other.gameObject.tag == "HitJN2" && HP > 0) {
			// Besides the usual roll, this branch spawns JN2jz on a hit or crit and, hit or miss,
			// pushes the enemy 0.2 along world y before starting the pause.
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					HP=HP-Player.JN2Attack;
					ADKingler.Play("BeHit");
					// 技能3-1 
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN2Attack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					//jineng3_1  其中（落下刀光效果）
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					HP=HP-(int)(Player.JN2Attack*1.5);
					ADKingler.Play("BeHit");
					// 技能3-1 
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.JN2Attack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			//            NPC后退一点
			gameObject.GetComponent<Rigidbody> ().position = new Vector3 (gameObject.GetComponent<Rigidbody> ().position.x, 
				gameObject.GetComponent<Rigidbody>().position.y+0.2f
				,gameObject.GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer=0;
		}

		//____ 技能4命中 ____
		if (other.gameObject.tag == "HitJN3" && HP > 0) {
			// Same as the previous branch, with Player.JN3Attack and JN3jz.
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					HP=HP-Player.JN3Attack;
					ADKingler.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN3Attack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					HP=HP-(int)(Player.JN3Attack*1.5);
					ADKingler.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.JN3Attack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
			}
			if(Gj > Player.HitRate){
				HPxianshi.GetComponent<TextMesh>().color=new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text="Miss!!";
				Instantiate(HPxianshi,transform.position,Quaternion.identity);
			}
			//            NPC后退一点
			gameObject.GetComponent<Rigidbody> ().position = new Vector3 (gameObject.GetComponent<Rigidbody> ().position.x, 
				gameObject.GetComponent<Rigidbody>().position.y+0.2f
				,gameObject.GetComponent<Rigidbody> ().position.z);
			BeHiting = true;
			Behittimer=0;
		}

	}






	// ——退出碰撞ing————
	void OnTriggerExit(Collider other){
		// Leaving the castle trigger clears Hiting, which lets Update redraw Zouwei again, and
		// clears the shared castle-hit flag.
		if(other.gameObject.tag=="Chengbao"){
			Hiting = false;
			//NPC退出城堡碰撞体后英雄城堡与npc状态False
			CbBehit.CbifBehit=false;
		}
	}
	//            这里采用的OnTriggerStay而不是OnTriggerEnter  的原因是：
	//NPC需要与城堡（“Chengbao”）持续碰撞，攻击城堡的效果才能反复执行
	void OnTriggerStay(Collider other){
		// Runs each physics step while overlapping a Chengbao trigger, where Time.deltaTime
		// returns the fixed step; a strike fires once HitCd reaches 0.3 s, and HitCd then restarts
		// from 0.
		if(other.gameObject.tag=="Chengbao" && HP>0){
			MoveSpeed =0; Zouwei =0;
			if (HP>0) {
				HitCd += Time.deltaTime;
				if (HitCd >= 0.3f) {
					ADKingler.Play ("Hit");
					Hiting=true;
					//NPC碰撞城堡bool有效，英雄被击bool = True 
					CbBehit.CbifBehit=true;
					// Damage is ATK minus Player.Def, clamped to between 1 and ATK: ATK 11 with
					// Def 4 takes 7, and with Def 20 still takes 1.
					Player.HpDown -= Mathf.Clamp(ATK-Player.Def,1,ATK);
					HitCd = 0;
					Debug.Log(Player.HpDown);
					Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
				}}
		}
	}



}
