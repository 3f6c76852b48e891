/*
 * Runs a ranged enemy that advances against its local up axis and drifts randomly in x until its y
 * minus the player's y is at most 5. From then on it stands and spawns a fire object every 0.8 s.
 * Hits, crits, knockback and the delayed death with rewards work as for the melee enemy. Its
 * post-hit pause ends only once 0.5 s have passed and the gap to the player is at least 5. Update
 * reads player's position every frame, so player must be assigned.
 */
using UnityEngine;

public class NpcLemegeton : MonoBehaviour {
	/*****NPC*****/
	public int HP; int ATK;
	float HitCd,BeHitCd;
	public GameObject Lemegeton;
	private Animator ADLemegeton;
	float Deadtimer;
	/// <summary>
	/// Negative, so movement runs against the local up axis; it is zeroed while paused, in range or
	/// dead.
	/// </summary>
	float MoveSpeed=-0.5f;
	float Behittimer;
	bool Hiting,BeHiting;
	int ZouweiRD;float Zouwei,ZouweiTimer;
	public GameObject Hitdian;    //攻击点
	/*****命中*****/
	int Gj, Bj;
	/*****NHit*****/
	public GameObject fire; 
	/*******受击后UI显示******/
	public GameObject HPxianshi;
	/*******Player*****/
	public GameObject player;
	/******技能3-1  【命中效果】*******/
	public GameObject JN2jz;
	/******技能4-1  【命中效果】*******/
	public GameObject JN3jz;
	/*****世界的边界*****/
	float bian1=-2.45f ,bian2=2.45f ;		
	void Start () {
		Game.NpcName="地狱公爵";
		ADLemegeton=Lemegeton.GetComponent<Animator>();
		// At level 2, HP is 20+6*4=44 and ATK is 4+3*2=10.
		HP=20+6*Game.level*Game.level;
		ATK=4+3*Game.level;
	}
	// Update is called once per frame
	void Update () {

		//—————地狱公爵-死亡—————
		if (HP <= 0) {
			// Runs every frame from the first with HP<=0 until Deadtimer reaches 3 s; removing the
			// collider stops further trigger hits meanwhile.
			ADLemegeton.Play("Dead");
			CbBehit.CbifBehit=false;
			Debug.Log("NPC.NPCdead"+NPC.NPCdead);
			MoveSpeed =0; Zouwei=0;  
			Destroy (gameObject.GetComponent<Collider> ());
			Deadtimer += Time.deltaTime;
			if (Deadtimer >= 3) {
				// Paid once, on the frame the delay ends: at level 2, Gold rises by 2176 and
				// Diamonds by 1.
				NPC.NPCdead--;
				Game.Diamonds+=1;
				Game.Gold += 1088 * Game.level;
				Destroy (gameObject);
			}
		}


		// ——————NPC——受击——————

		if(BeHiting && HP>0){
			if(!Hiting){
				Behittimer += Time.deltaTime;
				//被击中后抖动减少
				if(Behittimer >= 0.5f && (gameObject.transform.position.y-player.transform.position.y)>=5){
					BeHiting=false;
					MoveSpeed =-0.5f; }
				else{ MoveSpeed =0;}
			}
			else{ MoveSpeed =0;}
		}

		// —————随机走位—————
		ZouweiTimer+=Time.deltaTime;
		// Hiting is set and cleared within the range-attack block of a single frame, so here the
		// redraw depends on the timer and HP.
		if (ZouweiTimer >= 0.2f && !Hiting && HP > 0) { 
			ZouweiRD=UnityEngine.Random.Range(0,3);  Debug.Log("ZouweiRD "+ZouweiRD);
			if(ZouweiRD==0){ Zouwei=0; }
			if(ZouweiRD==1){ Zouwei=-1; }
			if(ZouweiRD==2){ Zouwei=1; }
			ZouweiTimer=0;
		}
		//————向前移动和走位————
		gameObject.GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;    //敌人总是向前移动 
		// x drift is clamped to bian1..bian2, the same way as for the melee enemy.
		gameObject.GetComponent<Rigidbody> ().position = new Vector3 (Mathf.Clamp (gameObject.GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2), gameObject.GetComponent<Rigidbody>().position.y,gameObject.GetComponent<Rigidbody> ().position.z);
		Debug.Log("NPCHP"+HP);

		// ————匹配地狱公爵 & 玩家的Y轴坐标
		//怪物与英雄的Y轴距离不超过5时，停止前进并远程攻击
		if( (gameObject.transform.position.y-player.transform.position.y)<=5 && HP>0){
			MoveSpeed =0;
			if (HP>0) {
				HitCd += Time.deltaTime;
				// HitCd accumulates per frame while in range; at 0.8 s a shot fires and HitCd
				// restarts, and Zouwei is zeroed only on that frame.
				if (HitCd >= 0.8f) {
					Zouwei=0;  ADLemegeton.Play ("Hit");Hiting=true;
					// NPCfashe.ATK is static and written right before Instantiate, so it holds
					// this enemy's ATK at the moment the fire object appears.
					NPCfashe.ATK=ATK;
					Instantiate (fire, Hitdian.transform.position, Hitdian.transform.rotation);
					HitCd = 0;
				}}
			Hiting=false;
		}
	}

	//————NPC碰撞检测器————
	void OnTriggerEnter(Collider other){

		//____ 点击普通攻击命中 ____
		if(other.gameObject.tag=="HitPt" && HP > 0){
			// Gj and Bj are each 0..100 inclusive; a hit needs Gj <= Player.HitRate and a crit
			// needs Bj <= Player.Crit, so Crit 15 crits on 16 of 101 rolls.
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					//普通攻击==英雄属性攻击力PtAttack
					HP=HP -Player.PtAttack;
					ADLemegeton.Play("BeHit");
					//命中数据显示在NPC头顶上
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.PtAttack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				// The crit deals the attack times 1.5, truncated: PtAttack 9 deals 13.
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					//暴击伤害数值 = 英雄属性攻击力PtAttack * 1.5
					HP=HP-(int)(Player.PtAttack*1.5);
					ADLemegeton.Play("BeHit");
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
			// Set even on a miss, so any HitPt contact starts the 0.5 s pause.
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
					ADLemegeton.Play("BeHit");
					//命中数据显示在NPC头顶上
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN1Attack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
				}
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					HP=HP-(int)(Player.JN1Attack*1.5);
					ADLemegeton.Play("BeHit");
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
			// Also spawns JN2jz on a hit or crit, and hit or miss moves the enemy 0.2 along world
			// y, increasing its gap to the player.
			Gj = UnityEngine.Random.Range (0, 101);            //0~100的随机数
			if(Gj <= Player.HitRate){

				Bj = UnityEngine.Random.Range (0, 101);       //0~100的随机数
				if(Bj > Player.Crit){//({暴击率}若暴击率为15，即Crit=15；范围为0~100)
					HP=HP-Player.JN2Attack;
					ADLemegeton.Play("BeHit");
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
					ADLemegeton.Play("BeHit");
					// 技能3-1 
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.JN2Attack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN2jz,transform.position,transform.rotation);
				}
			}
			//————如果大于命中 则miss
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
					ADLemegeton.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=Color.red;
					HPxianshi.GetComponent<TextMesh>().text="-"+Player.JN3Attack;
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
				if(Bj <= Player.Crit){ //  如果小于就进入暴击伤害计算缓存
					HP=HP-(int)(Player.JN3Attack*1.5);
					ADLemegeton.Play("BeHit");
					HPxianshi.GetComponent<TextMesh>().color=new Color(1,0.5f ,0);
					HPxianshi.GetComponent<TextMesh>().text="-"+(int)(Player.JN3Attack*1.5);
					Instantiate(HPxianshi,transform.position,Quaternion.identity);
					//技能命中播放动画效果
					Instantiate(JN3jz,transform.position,transform.rotation);
				}
			}
			//————如果大于命中 则miss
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
}
