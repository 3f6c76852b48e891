/*
 * Runs one slower, weaker enemy. Start scales its stats from Game.level. Update plays the death
 * sequence, ends the hit stun, rerolls sideways drift every 0.3 seconds and moves the Rigidbody.
 * OnTriggerEnter applies the player's hit, crit or miss rolls for four attack tags, and
 * OnTriggerStay/OnTriggerExit start and stop its strikes against a "Chengbao" collider. BeHiting
 * halts movement after each hit, and Hiting, which lasts from the first strike until exit, blocks
 * both stun release and drift changes.
 */
using UnityEngine;

public class NpcBeetle : MonoBehaviour
{   
    /// <summary>
    /// Overwritten in Start; at zero or below, Update switches to the death branch.
    /// </summary>
    public int HP;//生命值
    /// <summary>
    /// Negative, so movement runs along -transform.up; stun recovery restores exactly -0.6.
    /// </summary>
    private float MoveSpeed=-0.6f;//正常移动速度
    private int ATK;//攻击值
    /// <summary>
    /// Accumulated during contact and reset per strike, giving one strike each 0.3 seconds.
    /// </summary>
    private float HitCd=0f;//攻击冷却
    private float BeHitCd = 0f;//被攻击冷却
    public GameObject Beetle;//本体
    private Animator ADBeetle;//动画器
    /// <summary>
    /// Runs the three-second delay before the reward and destruction.
    /// </summary>
    private float Deadtimer=0f;//计时器
    /// <summary>
    /// Each trigger hit zeroes this, so a stream of hits keeps the NPC stopped.
    /// </summary>
    private float Behittimer=0f;
    /// <summary>
    /// bian1 and bian2 bound x when the drift is applied in Update.
    /// </summary>
    float bian1=-2.45f;//边1
    float bian2= 2.45f;//边2
    /// <summary>
    /// True from the first strike until OnTriggerExit; while set, stun release and drift rerolls
    /// are skipped.
    /// </summary>
    private bool Hiting = false;//是否攻击
    private bool BeHiting = false;//被攻击bool
    int ZouweiRD=0;//走位随机
    /// <summary>
    /// Sideways speed, one of 0, -0.5 or 0.5 units per second.
    /// </summary>
    private float Zouwei=0f;//走位倍率
    private float ZouweiTimer;//走位计时器
    /// <summary>
    /// Both rolls fall in 0..100 inclusive; the int overload of Random.Range excludes 101.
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
        Game.NpcName = "甲壳虫";
        // Needed before the Play calls in Update and the triggers.
        ADBeetle = Beetle.GetComponent<Animator>();
        // Example at level 2: HP = 20 + 5*2*2 = 40 and ATK = 2 + 4*2 = 10.
        HP = 20 + 5 * Game.level * Game.level;
        ATK = 2 + 4 * Game.level;
    }
    void Update()
    {
        // Repeats each frame until the timer reaches 3 seconds, while the HP > 0 checks below idle
        // the other logic.
        if (HP <= 0)
        {
            ADBeetle.Play("Dead");
            // Resets the shared flag that strikes in OnTriggerStay raise.
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());//把碰撞盒关了防止重复扣血
            // After 3 seconds: NPC.NPCdead drops by one, 1 diamond and 385 gold per level are paid
            // (770 at level 2), and the object is removed after this frame, so this happens once.
            if ((Deadtimer += Time.deltaTime) >= 3f)
            {
            NPC.NPCdead -= 1;
            Game.Diamonds += 1;
            Game.Gold += 385*Game.level;
            Destroy(gameObject);
            }

        }
        // A hit holds MoveSpeed at 0 until 0.3 seconds pass with no new hit.
        if (BeHiting && HP > 0)
        {
            // Short-circuit evaluation skips the timer while Hiting is true, so an attacking NPC
            // stays stopped.
            if (!Hiting && (Behittimer += Time.deltaTime) >= 0.3f)//被攻击0.3秒逻辑
            {
                BeHiting = false;
                MoveSpeed = -0.6f;
            }
            else
            {
                MoveSpeed = 0;
            }
        }

        // Rerolls drift each 0.3 seconds. While attacking, the timer is not reset and keeps
        // climbing, so the first frame after Hiting clears rerolls at once.
        if ((ZouweiTimer += Time.deltaTime) >= 0.3f)
        {
            if (!Hiting && HP > 0)
            {
                // Returns 0, 1 or 2, each equally likely, meaning stay, drift toward -x or drift
                // toward +x.
                ZouweiRD = Random.Range(0, 3);
                Debug.Log("ZouweiRD " + ZouweiRD);
                if (ZouweiRD == 0)
                {
                    Zouwei = 0;
                }
                if (ZouweiRD == 1)
                {
                    Zouwei = -0.5f;
                }
                if (ZouweiRD == 2)
                {
                    Zouwei = 0.5f;
                }
                ZouweiTimer = 0;
            }
        }

        // Forward motion uses velocity, while drift is written straight into the position.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Example: Zouwei 0.5 over a 0.02 second frame adds 0.01 to x; from 2.445 that gives
        // 2.455, clamped to 2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log( "NPCHP" +HP);
    }

    void OnTriggerEnter(Collider other)
    {
        // Each tag branch does a hit roll, then a crit roll, and only while the NPC is alive.
        if (other.gameObject.tag == "HitPt" && HP > 0)
            {
                // Hit when Gj is at most Player.HitRate; a HitRate of 50 hits on 51 of the 101
                // values.
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    // Non-crit when Bj is above Player.Crit; the complementary branch follows, so
                    // exactly one of them applies.
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.PtAttack;
                        ADBeetle.Play("BeHit");
                        // The HPxianshi template is modified first and then cloned, so the new
                        // popup takes this red colour and text.
                        this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();

                        Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        // A crit multiplies by 1.5 and truncates; PtAttack 9 gives 13.
                        HP = HP - ((int)(Player.PtAttack * 1.5f));
                        ADBeetle.Play("BeHit");
                        this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5f)).ToString();
                        Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    
                }
                if (Gj > Player.HitRate)
                {
                    // A miss changes no HP, but it shows "Miss!!" and still triggers the stun
                    // below.
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(0.0f, 0.8f, 1);
                    this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Applies on both hit and miss, restarting the 0.3 second stun.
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
                    ADBeetle.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN1Attack * 1.5f));
                    ADBeetle.Play("BeHit");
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

        // Same rolls using Player.JN2Attack, plus an afterimage on damage and a y lift afterward.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADBeetle.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    // The afterimage takes this object's rotation, while popups use the identity
                    // rotation.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN2Attack * 1.5f));
                    ADBeetle.Play("BeHit");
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
            // Raises y by 0.2 regardless of the hit roll.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y+0.2f,
            GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }

        // Mirrors the HitJN2 branch with JN3Attack and JN3jz.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADBeetle.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - ((int)(Player.JN3Attack * 1.5f));
                    ADBeetle.Play("BeHit");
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
    /// Clearing Hiting lets Update release the stun and resume drift rolls; MoveSpeed itself is
    /// left unchanged here.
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
    /// Zeroes both speeds on every call while overlapping; only the stun recovery in Update
    /// restores MoveSpeed.
    /// </summary>
    private void OnTriggerStay(Collider other)   //在攻击范围内进行攻击
    {
        if (other.gameObject.tag == "Chengbao" && (HP > 0))
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {

                // Accumulates contact time until it reaches 0.3 seconds, then strikes and starts
                // over.
                if ((HitCd += Time.deltaTime) >= 0.3f)
                {
                    ADBeetle.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def clamped to 1..ATK: with ATK 10, Def 4 deals 6
                    // and Def 15 deals 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0f;
                    Debug.Log(Player.HpDown);
                    // One NpcHit1 is spawned at Hitdian's position and rotation for each strike.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
