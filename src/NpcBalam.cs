/*
 * Runs one enemy from spawn to death. Start scales HP and ATK from Game.level. Update handles
 * death, the hit stun, random sideways drift and movement. The trigger callbacks resolve the
 * player's attacks and this NPC's own strikes while it touches a "Chengbao" collider. The Hiting
 * and BeHiting flags link these steps: a hit sets BeHiting and stops movement until Update
 * releases it, and a strike sets Hiting, which freezes both the stun timer and the drift reroll
 * until OnTriggerExit clears it.
 */
using UnityEngine;

public class NpcBalam : MonoBehaviour
{   
    /// <summary>
    /// Any inspector value is overwritten in Start; once it drops to zero or below, the death
    /// branch of Update takes over.
    /// </summary>
    public int HP;//生命值
    /// <summary>
    /// Negative, so Update moves the body along -transform.up; stun recovery restores this same
    /// -1.0.
    /// </summary>
    private float MoveSpeed=-1.0f;//正常移动速度
    private int ATK;//攻击值
    /// <summary>
    /// Summed in OnTriggerStay and reset after each strike, so contact gives one strike per 0.4
    /// seconds.
    /// </summary>
    private float HitCd=0f;//攻击冷却
    private float BeHitCd = 0f;//被攻击冷却
    public GameObject Balam;//本体
    private Animator ADBalam;//动画器
    /// <summary>
    /// Counts the three seconds between HP reaching zero and the reward and destruction.
    /// </summary>
    private float Deadtimer=0f;//计时器
    /// <summary>
    /// Every trigger hit resets this to zero, so repeated hits keep extending the stun.
    /// </summary>
    private float Behittimer=0f;
    /// <summary>
    /// bian1 and bian2 are the x bounds that the drift in Update is clamped to.
    /// </summary>
    float bian1=-2.45f;//边1
    float bian2= 2.45f;//边2
    /// <summary>
    /// Set by the first strike in OnTriggerStay and cleared only in OnTriggerExit; while true,
    /// Update neither ends the stun nor rerolls the drift.
    /// </summary>
    private bool Hiting = false;//是否攻击
    private bool BeHiting = false;//被攻击bool
    int ZouweiRD=0;//走位随机
    /// <summary>
    /// Sideways speed in units per second, one of 0, -1.2 or 1.2, added to x every frame.
    /// </summary>
    private float Zouwei=0f;//走位倍率
    private float ZouweiTimer;//走位计时器
    /// <summary>
    /// Gj and Bj are rolled in 0..100 inclusive, because integer Random.Range excludes its upper
    /// bound of 101.
    /// </summary>
    private int Gj;//攻击几率值
    private int Bj;//暴击几率值
    public GameObject NpcHit1;//飞镖
    public GameObject Hitdian;//攻击点

    public GameObject HPxianshi; //扣血显示
    public GameObject JN2jz;//技能2残影
    public GameObject JN3jz;//技能3残影
    void Start()
    {
        Game.NpcName = "巴拉姆";
        // Must be set before any Play call in Update or the trigger callbacks.
        ADBalam = Balam.GetComponent<Animator>();
        // Example at level 2: HP = 25 + 9*2*2 = 61 and ATK = 5 + 4*2 = 13.
        HP = 25 + 9 * Game.level * Game.level;
        ATK = 5 + 4 * Game.level;
    }
    void Update()
    {
        // This branch repeats every frame until the timer passes 3 seconds; the later blocks check
        // HP > 0, so they stop acting meanwhile.
        if (HP <= 0)
        {
            ADBalam.Play("Dead");
            // Clears the shared flag that each strike in OnTriggerStay sets.
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());//把碰撞盒关了防止重复扣血
            if ((Deadtimer += Time.deltaTime) >= 3f)
            {
            NPC.NPCdead -= 1;
            Game.Diamonds += 2;
            Game.Gold += 760*Game.level;
            Destroy(gameObject);
            }

        }
        // While stunned, MoveSpeed is held at 0; it is released after 0.3 seconds without a new
        // hit.
        if (BeHiting && HP > 0)
        {
            // The && short-circuits, so the timer only advances while not attacking; an NPC that
            // is striking stays stopped.
            if (!Hiting && (Behittimer += Time.deltaTime) >= 0.3f)//被攻击0.3秒逻辑
            {
                BeHiting = false;
                MoveSpeed = -1.0f;
            }
            else
            {
                MoveSpeed = 0;
            }
        }

        // A new drift is drawn every 0.2 seconds. While attacking, the timer is not reset and
        // keeps growing, so a reroll happens on the first frame after Hiting clears.
        if ((ZouweiTimer += Time.deltaTime) >= 0.2f)
        {
            if (!Hiting && HP > 0)
            {
                // Yields 0, 1 or 2 with equal chance, mapped to standing still, drifting toward -x
                // or drifting toward +x.
                ZouweiRD = Random.Range(0, 3);
                Debug.Log("ZouweiRD " + ZouweiRD);
                if (ZouweiRD == 0)
                {
                    Zouwei = 0;
                }
                if (ZouweiRD == 1)
                {
                    Zouwei = -1.2f;
                }
                if (ZouweiRD == 2)
                {
                    Zouwei = 1.2f;
                }
                ZouweiTimer = 0;
            }
        }

        // Forward motion comes from the Rigidbody velocity, while drift is written directly to the
        // position.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Example: Zouwei 1.2 over a 0.02 second frame adds 0.024 to x; from x 2.44 that gives
        // 2.464, which is clamped to 2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log( "NPCHP" +HP);
    }

    void OnTriggerEnter(Collider other)
    {
        // Each tag branch rolls for a hit and then for a crit; only a living NPC reacts.
        if (other.gameObject.tag == "HitPt" && HP > 0)
            {
                // Hit when Gj <= Player.HitRate; a HitRate of 80 hits on 81 of the 101 values.
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    // A normal hit when Bj exceeds Player.Crit. The next branch takes the rest, so
                    // exactly one of the two runs.
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.PtAttack;
                        ADBalam.Play("BeHit");
                        // The HPxianshi object's TextMesh is edited and then cloned, so the
                        // spawned popup carries this colour and text.
                        this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();

                        Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        // A crit deals 1.5 times the damage truncated to int; PtAttack 15 gives
                        // 22.
                        HP = HP - ((int)(Player.PtAttack * 1.5f));
                        ADBalam.Play("BeHit");
                        this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5f)).ToString();
                        Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    
                }
                if (Gj > Player.HitRate)
                {
                    // A miss deals no damage but still shows a "Miss!!" popup and still starts the
                    // stun below.
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(0.0f, 0.8f, 1);
                    this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Set on hits and misses alike, and the stun timer restarts from zero.
            BeHiting = true;
            Behittimer = 0f;
            }
        // Same rolls as HitPt, using Player.JN1Attack.
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN1Attack;
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN1Attack * 1.5f));
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5f)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }

            }
            if (Gj > Player.HitRate)
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0.0f, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0f;
        }

        // Same rolls using Player.JN2Attack, plus an afterimage on damage and a lift afterward.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    // The afterimage copies this object's rotation, unlike the popup, which uses
                    // the identity rotation.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN2Attack * 1.5f));
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5f)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0.0f, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Lifts the body by 0.2 on y whether the attack hit or missed.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y+0.2f,
            GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }

        // Same as the HitJN2 branch, using JN3Attack and JN3jz.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN3Attack * 1.5f));
                    ADBalam.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color =  new Color(1, 0.5f,0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5f)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }

            }
            if (Gj > Player.HitRate)
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0.0f, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f,
            GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }

    }
    /// <summary>
    /// Clearing Hiting lets Update end the stun and reroll the drift again; MoveSpeed is not
    /// restored here.
    /// </summary>
    void OnTriggerExit(Collider other)    //攻击区域结束攻击
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }
    /// <summary>
    /// Zeroes both speeds on every call while overlapping; only the stun recovery in Update sets
    /// MoveSpeed back.
    /// </summary>
    private void OnTriggerStay(Collider other)   //在攻击范围内进行攻击
    {
        if (other.gameObject.tag == "Chengbao"&&(HP>0))
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0 )
            {

                // Accumulates contact time, then strikes and resets once it reaches 0.4 seconds.
                if ((HitCd += Time.deltaTime) >= 0.4f)
                {
                    ADBalam.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def clamped to 1..ATK: with ATK 13, Def 5 deals 8
                    // and Def 20 still deals 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0f;
                    Debug.Log(Player.HpDown);
                    // Spawned at Hitdian's position and rotation on every strike.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);//飞镖
                }
            }
        }
    }
}
