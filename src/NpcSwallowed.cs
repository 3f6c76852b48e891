/*
 * Drives a single enemy that advances against its up axis and drifts randomly on x within fixed
 * bounds. It stops inside the castle trigger to strike once per second, and it loses HP to tagged
 * player attack triggers. Start fixes HP and ATK from Game.level. Update applies death, then stun,
 * then the drift roll, and finally writes the velocity and the clamped x position. The trigger
 * handlers pass state to Update only through the BeHiting and Hiting fields, and they set the
 * static CbBehit.CbifBehit flag.
 */
using UnityEngine;

public class NpcSwallowed : MonoBehaviour
{
    public int HP;
    private int ATK;
    private float HitCd;
    private float BeHitCd;
    /// <summary>
    /// Update restores -0.5 when a stun expires. 0 is used while stunned, while striking and after
    /// death.
    /// </summary>
    private float MoveSpeed = -0.5f;
    public GameObject Swallowed;
    private Animator ADSwallowed;
    private float Deadtimer;
    private float Behittimer;
    private bool Hiting;
    /// <summary>
    /// Set by each hit or miss in OnTriggerEnter and cleared by Update once the 0.3 s stun has
    /// passed.
    /// </summary>
    private bool BeHiting;

    private int ZouweiRD;
    private float Zouwei;
    private float ZouweiTimer;

    private int Gj;
    private int Bj;

    public GameObject NpcHit1;
    public GameObject Hitdian;

    public GameObject HPxianshi;

    public GameObject JN2jz; //近战技能2
    public GameObject JN3jz; //近战技能3
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    // Start is called before the first frame update
    void Start()
    {
        Game.NpcName = "吞噬者";
        ADSwallowed = Swallowed.GetComponent<Animator>();
        // At level 2, HP is 50 + 10*2*2 = 90 and ATK is 12 + 7*2 = 26.
        HP = 50 + 10 * Game.level * Game.level;
        ATK = 12 + 7 * Game.level;
    }

    // Update is called once per frame
    void Update()
    {
        
        // This branch repeats every frame while HP is at or below 0. The later HP > 0 guards stop
        // the stun and drift code from restarting movement.
        if (HP <= 0)
        {
            ADSwallowed.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            // Without a collider no trigger events arrive, so the corpse can be neither hit nor
            // strike the castle.
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            // Deadtimer lets the death animation run for 3 seconds before rewards are paid. At
            // level 2 that is 3 diamonds and 890*2 = 1780 gold.
            if (Deadtimer >= 3)
            {
                NPC.NPCdead--;
                Game.Diamonds += 3;
                Game.Gold += 890 * Game.level;
                Destroy(gameObject);
            }
        }

        if (BeHiting && HP > 0)
        {
            if (!Hiting)
            {
                Behittimer += Time.deltaTime;
                // The stun lasts 0.3 s from the most recent hit. While the enemy is striking, the
                // countdown is paused and movement stays at 0.
                if (Behittimer >= 0.3f)
                {
                    BeHiting = false;
                    MoveSpeed = -0.5f;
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

        ZouweiTimer += Time.deltaTime;
        // A new drift is rolled every 0.3 s while alive and not striking. Zouwei keeps its last
        // value until then.
        if (ZouweiTimer >= 0.3 && !Hiting && HP > 0)
        {
            // The value is 0, 1 or 2, chosen with equal chance, because the upper bound is
            // excluded.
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

        // Velocity is rewritten from MoveSpeed each frame, so zeroing MoveSpeed stops the body at
        // once.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // x is clamped to [-2.45, 2.45] after the drift step. For example, -2.44 + (-0.3 * 0.05) =
        // -2.455, which becomes -2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
                GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log("NPCHP" + HP);
    }

    private void OnTriggerEnter(Collider other)
    {
        //被玩家“普通”攻击命中，触发动画
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // Gj <= HitRate counts as a hit. HitRate 100 makes every roll land, and HitRate 0
            // lands only on a roll of 0.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                // Exactly one of these two branches runs, because they test Bj > Crit and Bj <=
                // Crit.
                if (Bj > Player.Crit)
                {
                    HP = HP - (int)Player.PtAttack;
                    ADSwallowed.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // The int cast truncates. An attack of 9 becomes 13.5, which removes 13 HP.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADSwallowed.Play("BeHit");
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
            // The stun starts even on a miss, and the timer restarts on every trigger hit.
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
                    ADSwallowed.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADSwallowed.Play("BeHit");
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
                    ADSwallowed.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // JN2jz spawns with this enemy's rotation, and only when damage landed.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADSwallowed.Play("BeHit");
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
            // The 0.2 lift on y applies after both hit and miss.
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
                    ADSwallowed.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.0f, 0.0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADSwallowed.Play("BeHit");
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
            // Skill 3 lifts the body by the same 0.2 on y, regardless of the roll.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,
                            GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
    }

    //离开“城堡”区域，执行后续动作及重置碰撞器
    private void OnTriggerExit(Collider other)
    {
        // Leaving the castle trigger ends striking, so the stun timer and drift rolls resume.
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Holding both speeds at 0 on every stay callback keeps the enemy still at the castle.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;
                // One strike per second of contact. HitCd keeps its value after exit, so partial
                // progress carries over.
                if (HitCd >= 1f)
                {
                    ADSwallowed.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // The strike removes ATK minus Player.Def from Player.HpDown, clamped between
                    // 1 and ATK. With ATK 26 and Def 30 the result is 1; with Def 10 it is 16.
                    Player.HpDown -= Mathf.Clamp((ATK - Player.Def), 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    // The strike effect spawns at Hitdian's position and rotation.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);

                }
            }
            
        }
    }
}
