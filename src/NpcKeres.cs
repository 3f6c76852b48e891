/*
 * Controls a slower enemy that moves along its negative up axis, drifts sideways at random within
 * a clamped x band, takes rolled damage from player attack triggers and strikes the castle while
 * in contact. Start derives HP and ATK from Game.level. Update then handles the death countdown,
 * the stagger after being hit and the sideways re-roll, and finally writes the Rigidbody. The
 * trigger methods only change HP and the BeHiting, Hiting, MoveSpeed and Zouwei fields that Update
 * consumes. Progress and rewards flow through the static Player, Game, NPC and CbBehit members.
 */
using UnityEngine;

public class NpcKeres : MonoBehaviour
{
    public int HP;
    private int ATK;

    /// <summary>
    /// Negative, so movement runs along -transform.up at 0.8 units per second.
    /// </summary>
    private float MoveSpeed = -0.8f; //行走速度
    /// <summary>
    /// bian1 and bian2 bound the x coordinate after each sideways step.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    /// <summary>
    /// HitCd grows while in castle contact and is not reset on exit, so leftover time shortens the
    /// first attack of the next contact.
    /// </summary>
    private float HitCd;
    private float BeHitCd;

    /// <summary>
    /// Keres provides the Animator for the Dead, BeHit and Hit states.
    /// </summary>
    public GameObject Keres;

    private Animator ADKeres;

    /// <summary>
    /// Deadtimer measures time since death; at 3 seconds the rewards are paid and the object is
    /// destroyed.
    /// </summary>
    private float Deadtimer;
    private float Behittimer; //受击动画计时器
    private bool Hiting; //机器人是否处于攻击状态
    private bool BeHiting; //机器人敌人是否处于受击状态
    private int ZouweiRD;
    /// <summary>
    /// Zouwei holds 0, -0.4 or 0.4 x units per second and is re-rolled on ZouweiTimer.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;

    private int Gj; //命中判断
    private int Bj; //暴击判断

    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// HPxianshi is configured and then cloned for each floating damage or Miss label.
    /// </summary>
    public GameObject HPxianshi;

    public GameObject JN2jz;// 技能2的警戒范围
    public GameObject JN3jz; // 技能3的警戒范围
    // Use this for initialization
    void Start()
    {
        Game.NpcName = "凯瑞斯";
        ADKeres = Keres.GetComponent<Animator>();
        // Example: at Game.level 3, HP is 30 + 3*3*9 = 111 and ATK is 4 + 3*6 = 22.
        HP = 30 + Game.level * Game.level*9;
        ATK = 4 + Game.level *6;

    }

    // Update is called once per frame
    void Update()
    {
        // HP may be negative because hits subtract without a floor; while dead this branch runs
        // every frame, repeating Dead, clearing the castle-hit flag and zeroing movement.
        if (HP <= 0)
        {
            ADKeres.Play("Dead");
            CbBehit.CbifBehit = false;

            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0; //停止移动
            Zouwei = 0;
            // Removes this object's collider; every trigger handler also requires HP > 0, so the
            // dead enemy neither takes damage nor attacks.
            Destroy(gameObject.GetComponent<Collider>());


            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3.0f)
            {
                // Destroy applies after the current frame, so this block pays once; at level 2 the
                // gold added is 988*2 = 1976.
                NPC.NPCdead--;
                Game.Diamonds += 2;
                Game.Gold += 988 * Game.level;
                Destroy(gameObject);

            }
        }

        // BeHiting comes from any player attack trigger, misses included, and each new hit zeroes
        // Behittimer, which extends the pause.
        if (BeHiting == true && HP > 0) //敌人如果正在走动且被击中
        {
            if (Hiting == false) //如果没处于攻击状态
            {
                Behittimer += Time.deltaTime; //增加行走停顿时间

                if (Behittimer >= 0.5f) //行走停顿时间到
                {
                    BeHiting = false;
                    // Movement resumes at the starting speed of -0.8; no other line sets a nonzero
                    // MoveSpeed after OnTriggerStay has zeroed it.
                    MoveSpeed = -0.8f;
                }
                else
                    MoveSpeed = 0;
            }
            else //如果正在攻击
                MoveSpeed = 0;
        }

        ZouweiTimer += Time.deltaTime;
        // Re-rolls every 0.3 seconds unless attacking; Random.Range(0, 3) yields 0, 1 or 2 because
        // the integer upper bound is excluded.
        if (ZouweiTimer >= 0.3f && Hiting == false && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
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




        // Velocity is set fresh each frame, then x shifts by Zouwei*deltaTime inside the bounds;
        // e.g. x -2.44, Zouwei -0.4 and deltaTime 0.05 give -2.46, clamped to -2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed; //敌人移动
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(this.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), this.GetComponent<Rigidbody>().position.y, this.GetComponent<Rigidbody>().position.z); //敌人移动
        Debug.Log("NPCHP" + HP);

    }



    /// <summary>
    /// The four attack tags share one scheme: Gj at or below HitRate hits, Bj at or below Crit
    /// crits, both from 0 to 100 inclusive, and a crit deals (int)(attack*1.5), e.g. 9 gives 13.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //普通攻击
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) //如果没暴击
                {
                    // HP is not floored; Update handles death on a later frame.
                    this.HP = this.HP - Player.PtAttack;
                    ADKeres.Play("BeHit");
                    // The label is written onto HPxianshi before Instantiate copies it; red means
                    // a normal hit, orange a crit and light blue a Miss.
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.PtAttack * 1.5);
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate) //如果没能命中
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Set on hit or miss, so any attack trigger pauses forward movement for 0.5 seconds.
            BeHiting = true;
            Behittimer = 0;
        }

        //技能1攻击
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) //如果没暴击
                {
                    this.HP = this.HP - Player.JN1Attack;
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN1Attack * 1.5);
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);

                }
            }
            if (Gj > Player.HitRate) //如果没能命中
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }

            BeHiting = true;
            Behittimer = 0;
        }

        //技能2攻击
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) //如果没暴击
                {
                    this.HP = this.HP - Player.JN2Attack;
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    // Skill 2 hits, critical or not, also spawn JN2jz at this enemy's pose; skill
                    // 3 does the same with JN3jz.
                    Instantiate(JN2jz, this.transform.position, this.transform.rotation);
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN2Attack * 1.5);
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN2jz, this.transform.position, this.transform.rotation);

                }
            }
            if (Gj > Player.HitRate) //如果没能命中
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Skill 2 and skill 3 raise the body 0.2 units on y, regardless of the hit roll.
            GetComponent<Rigidbody>().position = new Vector3(this.GetComponent<Rigidbody>().position.x, this.GetComponent<Rigidbody>().position.y + 0.2f, this.GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }


        //技能3攻击
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) //命中
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) //如果没暴击
                {
                    this.HP = this.HP - Player.JN3Attack;
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, this.transform.position, this.transform.rotation);

                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN3Attack * 1.5);
                    ADKeres.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, this.transform.position, this.transform.rotation);
                }
            }
            if (Gj > Player.HitRate) //如果没能命中
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(this.GetComponent<Rigidbody>().position.x, this.GetComponent<Rigidbody>().position.y + 0.2f, this.GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }


    }

    /// <summary>
    /// Leaving the castle clears Hiting, which re-enables wander re-rolls, and resets the shared
    /// CbBehit.CbifBehit flag.
    /// </summary>
    void OnTriggerExit(Collider other)//敌人攻击状态结束
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }

    }

    /// <summary>
    /// Called every physics step during castle contact, where Time.deltaTime is the fixed timestep;
    /// forward and sideways motion stay zero while touching.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0) //If机器人活着
            {
                HitCd += Time.deltaTime;
                if (HitCd >= 0.5f) //缓冲时间到
                {
                    ADKeres.Play("Hit"); //机器人进入攻击状态
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, clamped to at least 1 and at most ATK; e.g.
                    // ATK 22 with Def 10 deals 12, and with Def 30 deals 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0.0f;
                    Debug.Log(Player.HpDown);
                    // Each landed attack spawns NpcHit1 at Hitdian's position and rotation.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }


}
