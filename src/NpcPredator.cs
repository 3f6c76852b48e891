/*
 * Drives one enemy that moves along its negative up axis, drifts sideways at random inside a fixed
 * x range, and reacts to player attacks and to contact with the target it attacks. Start scales HP
 * and ATK by Game.level. Update handles death, the pause after being hit, wandering and the
 * per-frame move. OnTriggerEnter rolls hit and crit against Player stats and spawns floating
 * damage text, OnTriggerStay deals periodic damage to Player.HpDown, and OnTriggerExit ends the
 * attack state. The flags Hiting and BeHiting, set by the trigger callbacks, decide in Update
 * whether the enemy may move.
 */
using System;
using UnityEngine;

public class NpcPredator : MonoBehaviour
{
   
    /// <summary>
    /// Forward speed applied along transform.up in Update, so a negative value moves the enemy
    /// against its up axis. It is zeroed while staggered, attacking or dead, and the stagger path
    /// restores this same value.
    /// </summary>
    private float MoveSpeed = -0.8f;
	/// <summary>
	/// Lower and upper bounds for the x position; Update clamps every sideways step into this
	/// range.
	/// </summary>
	private float bian1 = -2.45f;
    private float bian2 = 2.45f;
   
    /// <summary>
    /// Public so other scripts can read or change it. Damage is subtracted without a floor, so it
    /// can drop below zero, and death is checked in Update rather than at the hit.
    /// </summary>
    public int HP;
    private int ATK;

    /// <summary>
    /// Seconds accumulated while touching an attack target; an attack fires when it reaches the
    /// cooldown, and it is reset to zero only then.
    /// </summary>
    private float HitCd;
    private float BeHitCd;

    public GameObject Predator;
    private Animator ADPredator;

    /// <summary>
    /// Seconds since HP first reached zero; the reward and removal happen after three seconds.
    /// </summary>
    private float Deadtimer;
    /// <summary>
    /// Seconds since the last hit while BeHiting is set; every hit resets it, so repeated hits
    /// extend the pause.
    /// </summary>
    private float Behittimer;
    /// <summary>
    /// True from the first attack during contact until OnTriggerExit; it blocks wandering and keeps
    /// MoveSpeed at zero during a stagger.
    /// </summary>
    private bool Hiting = false;
    private bool BeHiting = false;

    /// <summary>
    /// Random choice 0, 1 or 2 that selects Zouwei, the sideways speed in units per second;
    /// ZouweiTimer paces how often a new choice is made.
    /// </summary>
    private int ZouweiRD;
    private float Zouwei;
    private float ZouweiTimer;

    private int Gj;                   //命中率随机数
    private int Bj;                   //暴击随机数

    public GameObject NpcHit1;		//npc攻击的特效
    public GameObject Hitdian;        //小怪攻击到的地点

    /// <summary>
    /// Template for floating damage text; its TextMesh is rewritten before each Instantiate, so the
    /// new copy shows that hit's number and color.
    /// </summary>
    public GameObject HPxianshi;  
    /// <summary>
    /// Effect spawned on a successful JN2 skill hit; JN3jz plays the same role for JN3.
    /// </summary>
    public GameObject JN2jz;
    public GameObject JN3jz;

    void Start()
    {
        Game.NpcName = "捕食者";
        ADPredator = Predator.GetComponent<Animator>(); 
        // HP grows with the square of the level: at level 2, HP = 25 + (2 * 7) * 2 = 53 and ATK =
        // 3 + 2 * 5 = 13.
        HP = 25 + (Game.level * 7) * Game.level;
		ATK = 3 + Game.level * 5;

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while dead, so the animation, flag clearing and zeroed speed repeat
        // until the object is removed.
        if (HP <= 0)
        {
            ADPredator.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0.0f;
			Zouwei = 0.0f;
            // Removing the collider stops further trigger callbacks, so the enemy takes no more
            // hits and deals no more attacks.
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            // After three seconds the kill is counted down in NPC.NPCdead and rewards are paid;
            // gold scales with level, e.g. 1376 at level 2. Destroy takes effect at the end of the
            // frame, so the rest of Update still runs this frame.
            if (Deadtimer >= 3f)
            {
                NPC.NPCdead--;
                Game.Diamonds += 2;
                Game.Gold += 688 * Game.level;
                Destroy(gameObject);
            }

        }

		// While not attacking, the enemy holds still for 0.3 seconds after the last hit and then
		// gets its forward speed back. While attacking, the speed stays zero and the timer does
		// not advance.
		if (BeHiting && HP > 0)
        {
            if (Hiting == false)
            {
                Behittimer += Time.deltaTime;
                if (Behittimer >= 0.3f)
                {
					BeHiting = false;
		            MoveSpeed = -0.8f;
                }
                else
                {
                    MoveSpeed = 0.0f;
                }
            }
            else
            {
                MoveSpeed = 0.0f;
            }
        }

        // The timer keeps counting while attacking, so a new direction is chosen on the first
        // frame after Hiting clears.
        ZouweiTimer += Time.deltaTime;
        if (ZouweiTimer >= 0.3f && Hiting == false && HP > 0) //移动
		{
		    // The integer Range excludes its upper bound, so the result is 0, 1 or 2 with equal
		    // chance: stand still, drift toward negative x, or drift toward positive x.
		    ZouweiRD = UnityEngine.Random.Range(0, 3);
		    Debug.Log("ZouweiRD " + ZouweiRD);
			if (ZouweiRD == 0)
			{
			    Zouwei = 0f;
			}
		    if (ZouweiRD == 1)
			{
			    Zouwei = -0.4f;
			}
			if (ZouweiRD == 2)
			{
			    Zouwei = 0.4f;
			}
			ZouweiTimer = 0;
        }
		
		// Forward motion goes through the physics velocity, while sideways motion is written
		// straight into the position. The clamp keeps x within bian1..bian2: x 2.44 plus 0.4 *
		// 0.05 gives 2.46, which is stored as 2.45.
		GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        //在z轴方向上移动怪物
        GetComponent<Rigidbody>().position = new Vector3
        (
            Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y, 
            GetComponent<Rigidbody>().position.z
        ); //控制怪物活动范围
		Debug.Log("NPCHP" + HP);
		
    }
	
	/// <summary>
	/// Each attack tag runs the same roll: Gj in 0..100 hits when it is at most Player.HitRate,
	/// then Bj in 0..100 crits when it is at most Player.Crit. The tags are distinct, so at most
	/// one branch runs per contact, and each branch requires HP above zero.
	/// </summary>
	private void OnTriggerEnter(Collider other) //受击
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // With HitRate 90, values 0 to 90 hit, which is 91 of the 101 possible rolls.
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中率
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) //普通伤害
                {
                    HP = HP - Player.PtAttack;
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit) //暴击伤害
                {
                    // Crit damage is 1.5 times the attack, truncated to an int: PtAttack 7 gives
                    // 10.5, which is applied and shown as 10.
                    HP = HP - (int)(Player.PtAttack * 1.5f);
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text =
                        "-" + ((int)(Player.PtAttack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            // A miss still sets the stagger below, so even a missed attack pauses the enemy.
            if (Gj > Player.HitRate) //Miss
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            //显示结束
            BeHiting = true;
            Behittimer = 0f;
        }

        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中率
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) //普通伤害
                {
                    HP = HP - Player.JN1Attack;
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit) //暴击伤害
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5f);
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text =
                        "-" + ((int)(Player.JN1Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            if (Gj > Player.HitRate) //Miss
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            BeHiting = true;
            Behittimer = 0f;
        }

        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中率
            {
                Bj = UnityEngine.Random.Range(0, 101);
                // Unlike the basic attack and JN1, a hit from this skill also spawns JN2jz at the
                // enemy, for normal and crit damage alike but not on a miss.
                if (Bj > Player.Crit) //普通伤害
                {
                    HP = HP - Player.JN2Attack;
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
					HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //伤害显示结束
                    //技能维持的效果显示
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }

                if (Bj <= Player.Crit) //暴击伤害
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5f);
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text =
                        "-" + ((int)(Player.JN2Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //伤害显示结束
                    //技能维持的效果显示
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }

            if (Gj > Player.HitRate) //Miss
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            // The skill also lifts the enemy 0.2 units along world y, whether it hit or missed.
            GetComponent<Rigidbody>().position = new Vector3
            (
                GetComponent<Rigidbody>().position.x,
                GetComponent<Rigidbody>().position.y + 0.2f,
                GetComponent<Rigidbody>().position.z
            );
            //显示结束
            BeHiting = true;
            Behittimer = 0f;
        }
		
		// Same flow as HitJN2, using JN3Attack for damage and JN3jz as the lingering effect.
		if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中率
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) //普通伤害
                {
                    HP = HP - Player.JN3Attack;
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //伤害显示结束
                    //技能维持的效果显示
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }

                if (Bj <= Player.Crit) //暴击伤害
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5f);
                    ADPredator.Play("BeHit");
                    //伤害显示
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text =
                        "-" + ((int)(Player.JN3Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //伤害显示结束
                    //技能维持的效果显示
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }

            if (Gj > Player.HitRate) //Miss
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            GetComponent<Rigidbody>().position = new Vector3
            (
                GetComponent<Rigidbody>().position.x,
                GetComponent<Rigidbody>().position.y + 0.2f,
                GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0f;
        }
    }
	
	/// <summary>
	/// Leaving the target clears the attack state so wandering resumes. HitCd is not reset, so
	/// returning to contact can trigger an attack before a full cooldown has passed.
	/// </summary>
	private void OnTriggerExit(Collider other) //碰撞离开
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }
	
	/// <summary>
	/// Called every physics step while touching an object tagged Chengbao. The enemy stops moving
	/// and attacks each time 0.8 seconds of contact time has accumulated.
	/// </summary>
	private void OnTriggerStay(Collider other) //碰撞停留
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0.0f;
			Zouwei = 0.0f;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;
                if (HitCd >= 0.8f)
                {
                    ADPredator.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, clamped to at least 1 and at most ATK: with
                    // ATK 13, Def 5 gives 8 and Def 20 gives 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    // The attack effect appears at Hitdian's position and rotation, not at the
                    // enemy itself.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }

        }

    }


}
