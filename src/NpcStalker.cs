/*
 * Moves one enemy along its local down axis with random sideways drift, halts it to strike the
 * castle trigger area, and applies damage from player attack triggers. Start scales HP and ATK
 * from Game.level. Each frame Update handles death, then hit-stun, then the drift roll, and only
 * then writes the Rigidbody's velocity and clamped x. OnTriggerEnter sets BeHiting, which Update
 * consumes. OnTriggerStay and OnTriggerExit toggle Hiting, which freezes movement in Update, and
 * they also toggle the shared CbBehit.CbifBehit flag.
 */
using UnityEngine;

public class NpcStalker : MonoBehaviour
{
    public int HP;
    private int ATK;
    private float HitCd;
    private float BeHitCd;
    /// <summary>
    /// Speed along transform.up; it is negative, so the body moves against its up axis. It is
    /// zeroed during stun, castle attack and death, and Update restores -0.6 when a stun ends.
    /// </summary>
    private float MoveSpeed = -0.6f;
    public GameObject Stalker;
    private Animator ADStalker;
    private float Deadtimer;
    private float Behittimer;
    /// <summary>
    /// Set by the first castle strike and cleared only on leaving the castle trigger. While it is
    /// set, the stun timer stops and no new drift is rolled.
    /// </summary>
    private bool Hiting;
    private bool BeHiting;

    private int ZouweiRD;
    /// <summary>
    /// Sideways x speed in units per second: 0, -0.3 or 0.3, picked by ZouweiRD.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;

    private int Gj;
    private int Bj;

    public GameObject NpcHit1;
    public GameObject Hitdian;

    /// <summary>
    /// Template for the floating damage text. Its TextMesh colour and text are set just before each
    /// Instantiate, so the clone shows that hit's value.
    /// </summary>
    public GameObject HPxianshi;

    public GameObject JN2jz; //近战技能2
    public GameObject JN3jz; //近战技能3

    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    // Start is called before the first frame update
    void Start()
    {
        Game.NpcName = "潜行者";
        ADStalker = Stalker.GetComponent<Animator>();
        // HP grows with the square of the level. At level 3 it is 30 + 8*3*3 = 102, and ATK is 5 +
        // 3*3 = 14.
        HP = 30 + 8 * Game.level * Game.level;
        ATK = 5 + 3 * Game.level;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs on every frame after HP reaches 0 or below. It zeroes both speeds and clears the
        // castle-hit flag, so the corpse stops affecting the castle.
        if (HP <= 0)
        {
            ADStalker.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            // Removing the collider ends trigger callbacks, so no hits or castle strikes reach the
            // enemy during the death animation.
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            // After 3 seconds the enemy count drops and rewards are paid, then the object is
            // destroyed. At level 3 the gold reward is 720*3 = 2160.
            if (Deadtimer >= 3)
            {
                NPC.NPCdead--;
                Game.Diamonds += 2;
                Game.Gold += 720 * Game.level;
                Destroy(gameObject);
            }
        }

        // Hit-stun keeps MoveSpeed at 0 until 0.5 s after the last hit, then returns it to -0.6.
        // While Hiting is true the countdown is paused.
        if (BeHiting && HP > 0)
        {
            if (!Hiting)
            {
                Behittimer += Time.deltaTime;
                if (Behittimer >= 0.5f)
                {
                    BeHiting = false;
                    MoveSpeed = -0.6f;
                }
                else
                {
                    MoveSpeed = 0;
                }
            }
            else
            {
                MoveSpeed = 0;
            }
        }
        

        // A drift is rolled once per second, but only while alive and not striking. The timer
        // keeps growing meanwhile, so the roll fires on the first eligible frame.
        ZouweiTimer += Time.deltaTime;
        if (ZouweiTimer >= 1 && !Hiting && HP > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so the result is 0, 1 or
            // 2.
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -0.3f;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 0.3f;
            }
            ZouweiTimer = 0;
        }

        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // x shifts by Zouwei*deltaTime and is clamped to [bian1, bian2]. For example, x = 2.44
        // with drift 0.3 and a 0.05 s frame gives 2.455, which is clamped to 2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
                                                        GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log("NPCHP" + HP);
    }

    private void OnTriggerEnter(Collider other)
    {
        //被玩家“普通”攻击命中，触发动画
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // The roll runs from 0 to 100. With HitRate 80, the 81 rolls 0–80 land and 81–100
            // miss.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                // A landed hit is normal when Bj exceeds Crit, otherwise it is critical. With Crit
                // 20, 21 of the 101 rolls crit.
                if (Bj > Player.Crit)
                {
                    HP = HP - (int)Player.PtAttack;
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // Critical damage is 1.5 times the attack, truncated by the int cast. An
                    // attack of 7 gives 10.5, so 10 HP are removed.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // A miss also starts the stun, and each new hit restarts the 0.5 s countdown.
            BeHiting = true;
            Behittimer = 0;
        }
        
        //被玩家“近战技能1”命中，触发动画
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - (int)Player.JN1Attack;
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0;
        }

        //被玩家“近战技能2”命中，触发动画
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - (int)Player.JN2Attack;
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The skill effect spawns only on landed hits.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Skill 2 lifts the body 0.2 on world y, whether the roll hit or missed.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, 
                            GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }

        //被玩家“近战技能3”命中，触发动画
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - (int)Player.JN3Attack;
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADStalker.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,
                            GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
    }

    //离开“城堡”区域，执行后续动作及重置碰撞器
    private void OnTriggerExit(Collider other)
    {
        // Clearing Hiting lets Update resume the stun countdown and the drift rolls.
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    //停留在“城堡”区域，进行相应攻击
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                // HitCd is not reset on exit, so partial cooldown carries over to the next castle
                // contact.
                HitCd += Time.deltaTime;
                if (HitCd >= 0.6f)
                {
                    ADStalker.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Castle damage is ATK minus Player.Def, kept between 1 and ATK. With ATK 14
                    // and Def 20 the raw -6 becomes 1; with Def 4 it is 10.
                    Player.HpDown -= Mathf.Clamp((ATK - Player.Def), 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
            
        }
    }

}
