/*
 * Controls an enemy that advances against its local up axis toward the castle, picking a random
 * sideways drift every 0.3 s within a fixed x band. Player attack triggers roll hit and crit,
 * lower HP, spawn floating text and stop the enemy briefly. Contact with the castle halts it and
 * removes defense-adjusted damage from Player.HpDown every 0.7 s. Hiting, set by the castle
 * handler, keeps hit recovery and sideways rerolls from running. When HP runs out, Update waits 3
 * s before paying the reward and destroying the object.
 */
using UnityEngine;
using System;

public class NpcIpos : MonoBehaviour
{
    /// <summary>
    /// Scaled in Start from Game.level. Zero or below switches every handler off and starts the
    /// death sequence in Update.
    /// </summary>
    public int HP;
    /// <summary>
    /// Raw strike damage before Player.Def is applied in OnTriggerStay.
    /// </summary>
    int ATK;
    /// <summary>
    /// Contact time toward the next castle strike. It is reset only when a strike fires, so partial
    /// progress survives leaving and re-entering.
    /// </summary>
    float HitCd;
    float BeHitCd;
    public GameObject Ipos;
    Animator ADIpos;
    /// <summary>
    /// Seconds since HP reached zero; rewards wait until it reaches 3.
    /// </summary>
    float Deadtimer;
    /// <summary>
    /// Seconds since the last hit. It only advances while Hiting is false.
    /// </summary>
    float Behittimer;
    bool Hiting;             //正在打人
    bool BeHiting;          //被人打中
    int ZouweiRD;
    /// <summary>
    /// Negative, so the enemy moves against transform.up. Hit recovery restores this exact value,
    /// so the two must match.
    /// </summary>
    float MoveSpeed = -0.8f;
    /// <summary>
    /// Sideways speed in units per second, one of 0, -0.4 or 0.4, added to x every frame.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;
    /// <summary>
    /// Left and right x limits that the sideways drift is clamped to.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    /// <summary>
    /// Gj is the hit roll and Bj the crit roll, each from 0 to 100 inclusive.
    /// </summary>
    int Gj;
    int Bj;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// Floating-text template. Its TextMesh is edited before each Instantiate, so the clone carries
    /// the text and color set just before it.
    /// </summary>
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;


    void Start()
    {
        Game.NpcName = "艾帕斯";
        ADIpos = Ipos.GetComponent<Animator>();
        // Level 3 gives 44 + 90 = 134 HP, and ATK below gives 5 + 24 = 29.
        HP = 44 + 10 * Game.level * Game.level;
        ATK = 5 + 8 * Game.level;
    }

    void Update()
    {
        if (HP <= 0)                   //如果没血
        {
            // Repeats every frame while dead. Destroying the collider stops further trigger
            // callbacks, so no more hits land and no more castle strikes fire.
            ADIpos.Play("Dead");
            CbBehit.CbifBehit = false;          //红色闪烁停止
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;                  //不动
            Destroy(gameObject.GetComponent<Collider>());
            // Destroy is deferred to the end of the frame, so the counter and reward are applied
            // once. At level 2 that is 3 diamonds and 1576 gold.
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 3;
                Game.Gold += 788 * Game.level;
                Destroy(gameObject);
            }
        }

        // A hit freezes movement until 0.3 s pass with Hiting false. Short-circuit evaluation
        // keeps the timer still while the enemy attacks the castle.
        if (BeHiting && (HP > 0))
        {
            if (!Hiting && (Behittimer += Time.deltaTime) >= 0.3f)
            {
                BeHiting = false;
                MoveSpeed = -0.8f;
            }
            else
            {
                MoveSpeed = 0;
            }
        }

        // The timer is evaluated first and keeps growing during an attack, so a new direction is
        // chosen on the first frame after Hiting clears.
        if (((ZouweiTimer += Time.deltaTime) >= 0.3f) && (!Hiting) && (HP > 0))
        {
            // The upper bound is excluded for ints, so the result is 0, 1 or 2.
            ZouweiRD = UnityEngine.Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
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
        //向下移动的速度
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        //限制移动
        GetComponent<Rigidbody>().position =
            new Vector3
            (
                Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
                GetComponent<Rigidbody>().position.y,
                GetComponent<Rigidbody>().position.z
            );
        Debug.Log("NPCHP" + HP);
    }
    /// <summary>
    /// Each tag runs the same roll sequence: one hit roll, then one crit roll on a hit. The skill
    /// tags also spawn an effect and push the enemy back.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt")
        {
            if (HP > 0)
            {
                // Hit when Gj <= HitRate. HitRate 100 always hits, and HitRate 0 still hits when
                // the roll is 0.
                Gj = UnityEngine.Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    //暴击伤害
                    Bj = UnityEngine.Random.Range(0, 101);
                    // This test and the one after it split every Bj between them, so one damage
                    // branch runs per hit.
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.PtAttack;
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        // A crit does 1.5 times the damage, truncated: PtAttack 9 gives 13.
                        HP = HP - (int)(Player.PtAttack * 1.5);
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                }

                //Miss
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                // Also set on a miss, so any attack contact pauses movement.
                BeHiting = true;
                Behittimer = 0;
            }
        }
        if (other.gameObject.tag == "HitJN1")
        {
            if (HP > 0)
            {
                Gj = UnityEngine.Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    //暴击伤害
                    Bj = UnityEngine.Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN1Attack;
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN1Attack * 1.5);
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                }
                //Miss
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
        }
        if (other.gameObject.tag == "HitJN2")
        {
            if (HP > 0)
            {
                Gj = UnityEngine.Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    //暴击伤害
                    Bj = UnityEngine.Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN2Attack;
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);    //被击碎齿轮技能击中之爆字
                        // Spawned only when the roll hits, using the enemy's rotation.
                        Instantiate(JN2jz, transform.position, transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN2Attack * 1.5);
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);   //被碎齿轮技能击中之暴字
                        Instantiate(JN2jz, transform.position, transform.rotation);
                    }
                }
                //Miss
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);       //被碎齿轮技能击中之miss
                }
                // Moves the Rigidbody 0.2 along world y on a hit or a miss, bypassing the velocity
                // set each frame.
                GetComponent<Rigidbody>().position =
                                new Vector3
                                (
                                GetComponent<Rigidbody>().position.x,
                                GetComponent<Rigidbody>().position.y + 0.2f,
                                GetComponent<Rigidbody>().position.z
                                );
                BeHiting = true;
                Behittimer = 0;
            }
        }
        if (other.gameObject.tag == "HitJN3")
        {
            if (HP > 0)
            {
                Gj = UnityEngine.Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    //暴击伤害
                    Bj = UnityEngine.Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN3Attack;
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);    //被弹壳技能击中之爆字
                        Instantiate(JN3jz, transform.position, transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN3Attack * 1.5);
                        ADIpos.Play("BeHit");
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);   //被弹壳技能击中之暴字
                        Instantiate(JN3jz, transform.position, transform.rotation);
                    }
                }
                //Miss
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);       //被弹壳技能击中之miss
                }
                // Same direct 0.2 world-y push as the JN2 branch.
                GetComponent<Rigidbody>().position =
                               new Vector3
                               (
                               GetComponent<Rigidbody>().position.x,
                               GetComponent<Rigidbody>().position.y + 0.2f,
                               GetComponent<Rigidbody>().position.z
                               );
                BeHiting = true;
                Behittimer = 0;
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        // Ends the attack state so recovery and drift resume. The static CbBehit.CbifBehit is
        // shared by all instances.
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;                         //停止攻击
            CbBehit.CbifBehit = false;                 //Npc离开，取消城堡红色闪烁
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao")        //打到城堡
        {
            if (HP > 0)
            {
                // Reapplied on every physics step in contact, so Update's recovery cannot move the
                // enemy off the castle.
                MoveSpeed = 0;
                Zouwei = 0;
                if (HP > 0)                     //死后不再攻击
                {
                    // Time.deltaTime here is the fixed physics step, so a strike lands after each
                    // 0.7 s of contact.
                    if ((HitCd += Time.deltaTime) >= 0.7f)           //打一次城堡,数值越小越快
                    {
                        ADIpos.Play("Hit");
                        Hiting = true;                   //正在攻击
                        CbBehit.CbifBehit = true;                //Npc攻击中，开始城堡红色闪烁
                        // Clamped between 1 and ATK: ATK 29 with Def 40 still deals 1, and with
                        // Def 20 deals 9.
                        Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);        //城堡掉血

                        HitCd = 0;
                        Debug.Log(Player.HpDown);
                        // The strike effect appears at the Hitdian marker's pose.
                        Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                    }
                }
            }
        }
    }
}
