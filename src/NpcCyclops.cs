/*
 * Runs a boss with a head and two hand objects through a timed cycle, driven only by Update and a
 * set of static flags. Each cycle waits five seconds, then one hand either punches (mode 2) or is
 * held down with a widened collider (mode 1). Either branch ends by setting Back, which returns
 * the hands to rest and re-enters Wait. The static fields are shared by every instance and open to
 * other classes; at zero HP the boss plays its death animations, waits three seconds, pays out
 * rewards and destroys itself.
 */
using UnityEngine;

public class NpcCyclops : MonoBehaviour {
	/// <summary>
	/// Static, so all instances share one value; Start overwrites it on each spawn.
	/// </summary>
	public static int HP = 0;
	private float Deadtimer;
	private int ATK;
	private float HitCd;
	private float BeHitCd;
	public GameObject tou;
	private Animator ADtou;
	public GameObject shou1;
	public Animator ADshou1;
	public GameObject shou2;
	public Animator ADshou2;
	public GameObject Playerjuli;
	public GameObject NpcHit;
	public static bool Dead;
	public static bool Wait;
	private int   BeHithand;
	private int   Hithand;
	private float Hittimer;
	private float BeHittimer;
	private int    Mode;
	//拍左
	public static bool BeHit1;
	private float BeHit1timer;
	//拍右
	public static bool BeHit2;
	//拍左
	public static bool Hit1;
	private float Hit1timer;
	//拍右
	public static bool Hit2;
	private float Hit2timer;

	private bool Back;
	
	// Use this for initialization
	void Start () {
		Wait = true;
		Dead = Hit1 = Hit2 = BeHit1 = BeHit2 = false;
		Game.NpcName = "[英雄] 独眼巨人";
		ADtou = tou.GetComponent<Animator> ();
		// Health grows with the square of the level and attack linearly: level 2 gives HP
		// 120+100*4 = 520 and ATK 60+240 = 300.
		HP   = 120+100*(Game.level*Game.level);
		ATK = 60+120*Game.level;
		// MoveTowards here advances only one frame's step toward the rest point; the Back branch
		// repeats this move every frame after an attack.
		shou1.transform.position = new Vector3(Mathf.MoveTowards(shou1.transform.position.x,-2f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou1.transform.position.y,2f,Time.deltaTime*7f),shou1.transform.position.z);
		shou2.transform.position = new Vector3(Mathf.MoveTowards(shou2.transform.position.x,2f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou2.transform.position.y,2f,Time.deltaTime*7f),shou2.transform.position.z);
		shou1.GetComponent<BoxCollider>().center = new Vector3(0,-0.25f,0);
		shou1.GetComponent<BoxCollider>().size   = new Vector3(1.5f,1.5f,3.1f);
		shou2.GetComponent<BoxCollider>().center = new Vector3(0,-0.25f,0);
		shou2.GetComponent<BoxCollider>().size   = new Vector3(1.5f,1.5f,3.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Runs every frame while dead, so Deadtimer accumulates; after three seconds the kill
		// counter drops, rewards are added and the object is destroyed.
		if (HP<=0) {
			ADtou.Play("Dead");
			ADshou1.Play("Dead1");
			ADshou2.Play("Dead1");
			CbBehit.CbifBehit = false;
			Dead = true;
			Debug.Log("NPC.NPCdead"+NPC.NPCdead);
			Destroy (tou.gameObject.GetComponent<Collider>());
			Destroy (shou1.gameObject.GetComponent<Collider>());
			Destroy (shou2.gameObject.GetComponent<Collider>());
			if((Deadtimer += Time.deltaTime)>=3f){
				NPC.NPCdead--;
				Game.Diamonds+=100;
				Game.Gold +=3888*Game.level;
				Destroy (gameObject);
			}

		}

		// Mode is re-rolled as 1 or 2 on every waiting frame, since the upper bound is exclusive,
		// so only the roll on the frame the five-second Hittimer runs out takes effect.
		if (Wait&&HP>0){
			Mode = Random.Range (1,3);
			Debug.Log ("模式转换"+Mode);
			if((Hittimer += Time.deltaTime)>=5f){
				Wait = false;
				Back = false;
				Hittimer = 0f;
			}
		}
		
		// Re-rolled only while no punch is underway, so the chosen hand stays fixed until the
		// punch lands.
		if (!Hit1&&!Hit2&&HP>0) {
			Hithand = Random.Range (1,3);
		}
		
		if (HP>0&&Mode==2&&!Wait&&!Back&&!BeHit1&&!BeHit2){
			//左拳拔探
			if(Hithand ==1){
				Hit1 = true;
				//动画播放
				ADshou1.Play("Hit1");
				//移动方式
				shou1.transform.position = new Vector3(Mathf.MoveTowards(shou1.transform.position.x,-1f,Time.deltaTime*2f),Mathf.MoveTowards(shou1.transform.position.y,-2f,Time.deltaTime*10f),shou1.transform.position.z);

				// Damage is ATK minus Player.Def, clamped to between 1 and ATK: ATK 300 against
				// Def 100 subtracts 200, and against Def 400 only 1.
				if((Hit1timer += Time.deltaTime)>=0.5){
					Instantiate(NpcHit,Playerjuli.transform.position,Playerjuli.transform.rotation);
					Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);
					Hit1 = false;
					Back = true;
					Hit1timer = 0f;
				}
			}
			//右拳拔探
			if(Hithand ==2){
				Hit2 = true;
				//动画播放
				ADshou2.Play("Hit1");
				//移动方式
				shou2.transform.position = new Vector3(Mathf.MoveTowards(shou2.transform.position.x,1f,Time.deltaTime*2f),Mathf.MoveTowards(shou2.transform.position.y,-2f,Time.deltaTime*10f),shou2.transform.position.z);
				if((Hit2timer += Time.deltaTime)>=0.5){
					Instantiate(NpcHit,Playerjuli.transform.position,Playerjuli.transform.rotation);
					Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);
					Hit2 = false;
					Back = true;
					Hit2timer = 0f;
				}
			}

		}
		
		// Back stays true through the next Wait, because only the end of the Wait timer clears it,
		// so the hands keep stepping toward rest for those five seconds.
		if (Back&&HP>0) {
			ADshou1.Play("Walk1");
			ADshou2.Play("Walk1");
			shou1.transform.position = new Vector3(Mathf.MoveTowards(shou1.transform.position.x,-2f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou1.transform.position.y,2f,Time.deltaTime*7f),shou1.transform.position.z);
			shou2.transform.position = new Vector3(Mathf.MoveTowards(shou2.transform.position.x,2f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou2.transform.position.y,2f,Time.deltaTime*7f),shou2.transform.position.z);
			shou1.GetComponent<BoxCollider>().center = new Vector3(0,-0.25f,0);
			shou1.GetComponent<BoxCollider>().size   = new Vector3(1.5f,1.5f,3.1f);
			shou2.GetComponent<BoxCollider>().center = new Vector3(0,-0.25f,0);
			shou2.GetComponent<BoxCollider>().size   = new Vector3(1.5f,1.5f,3.1f);
			Wait = true;
		}

		if (!BeHit1&&!BeHit2&&HP>0) {
			BeHithand = Random.Range(1,3);
		}

		// One hand moves toward (±1, 1) and its collider widens from 1.5 to 3.09 along x for five
		// seconds, then Back restores it.
		if (HP>0&&Mode==1&&!Wait&&!Back&&!Hit1&&!Hit2){
			if(BeHithand ==1){
				BeHit1 = true;
				ADshou1.Play("BeHit1");
				//移动方式
				shou1.transform.position = new Vector3(Mathf.MoveTowards(shou1.transform.position.x,-1f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou1.transform.position.y,1f,Time.deltaTime*7f),shou1.transform.position.z);
				shou1.GetComponent<BoxCollider>().center = new Vector3(-0.1f,0.17f,0);
				shou1.GetComponent<BoxCollider>().size   = new Vector3(3.09f,1.5f,3.1f);
				if((BeHit1timer += Time.deltaTime)>=5f){
					BeHit1 = false;
					Back = true;
					BeHit1timer = 0f;
				}
			}
			if(BeHithand ==2){
				BeHit2 = true;
				ADshou2.Play("BeHit1");
				//移动方式
				shou2.transform.position = new Vector3(Mathf.MoveTowards(shou2.transform.position.x,1f,Time.deltaTime*1.5f),Mathf.MoveTowards(shou2.transform.position.y,1f,Time.deltaTime*7f),shou2.transform.position.z);
				shou2.GetComponent<BoxCollider>().center = new Vector3(0.1f,0.17f,0);
				shou2.GetComponent<BoxCollider>().size   = new Vector3(3.09f,1.5f,3.1f);
				// Both hands share BeHit1timer; only one branch runs per cycle because BeHithand
				// stays fixed while its flag is set.
				if((BeHit1timer += Time.deltaTime)>=5f){
					BeHit2 = false;
					Back = true;
					BeHit1timer = 0f;
				}
			}				
		}
	}
}
