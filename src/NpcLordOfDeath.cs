/*
 * Drives a boss enemy that walks along its transform's up axis toward a target tagged Chengbao,
 * drifts sideways at random, takes damage from player hit triggers and pays a reward three seconds
 * after death. Update runs a repeating cycle: about 10 seconds of walking, then a channel of about
 * 5 seconds pinned at x 0, y 3 that may spawn Q1 and Q2 objects. When the channel ends, the static
 * FYZ flag picks the Hit or BeHit animation and the FYZ or FYZoff effect. FYZ, YC, YCover and
 * HaveQ are static, so every instance and any other class share them, and Start clears them. While
 * FYZ is true, incoming damage is cut to a tenth and this body's attack uses twice ATK.
 */
using UnityEngine;

//死亡骑士
public class NpcLordOfDeath : MonoBehaviour
{
    public int HP;
    /// <summary>
    /// Base damage dealt to the player on each attack; Start sets it to 40 + 40 * Game.level, so
    /// level 3 gives 160.
    /// </summary>
    int ATK;
    /// <summary>
    /// Accumulates contact time in OnTriggerStay; an attack fires once it reaches 1, and it is then
    /// reset to 0.
    /// </summary>
    float HitCd;
    float BeHitCd;
    public GameObject LordOfDeath;
    Animator ADLordOfDeath;
    /// <summary>
    /// Seconds since HP dropped to zero or below; the reward and destruction happen once it reaches
    /// 3.
    /// </summary>
    float Deadtimer;
    /// <summary>
    /// Time since the last unshielded hit, reset in OnTriggerEnter; the BeHit reaction waits for it
    /// to reach 0.3.
    /// </summary>
    float Behittimer;
    /// <summary>
    /// True from an attack on Chengbao until leaving its trigger; while set, lateral rerolls and
    /// the BeHit reaction are held back.
    /// </summary>
    bool Hiting;
    /// <summary>
    /// Set by every unshielded hit, misses included, and cleared when the BeHit animation plays.
    /// </summary>
    bool BeHiting;
    int ZouweiRD;
    /// <summary>
    /// Sideways speed in units per second, one of -1, 0 or 1, applied to x in Update.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;
    /// <summary>
    /// Gj and Bj hold the last hit roll and crit roll, each from 0 to 100 inclusive.
    /// </summary>
    int Gj;
    int Bj;

    public GameObject NpcHit1;
    public GameObject NpcHit2;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    float Waittimer;//等待计时

    public static bool YC=false;//吟唱
    public static bool YCover;//吟唱结束
    float YCtimer;//吟唱计时
    public GameObject Q1;//小怨气
    public GameObject Q2;//大怨气
    public GameObject[] Qwz;//怨气位置
    int Q2slot;//随机值(吟唱随机)
    public static bool HaveQ;//有怨气
    public GameObject YCbaozha;//吟唱爆炸

    public static bool FYZ;//防御罩
    public Animator FYZtx;

    public GameObject baozha;//死亡爆炸

    /// <summary>
    /// Speed along transform.up; -1 moves the body backwards along that axis and 0 holds it. Hits,
    /// attacks, the channel and death set it to 0, and the reactions restore -1.
    /// </summary>
    float MoveSpeed = -1;
    /// <summary>
    /// bian1 and bian2 bound the x position, so random drift keeps the body between -2.45 and 2.45.
    /// </summary>
    float bian1 = -2.45f;//边缘1
    float bian2 = 2.45f;//边缘2
    void Start()
    {
        Game.NpcName = "[英雄] 死亡骑士";
        // Clears the shared static flags so a new instance does not inherit a channel, spawn or
        // shield state from an earlier one.
        YC = YCover = HaveQ = FYZ = false;
        ADLordOfDeath = LordOfDeath.GetComponent<Animator>();
        // Level 2 gives 100 + 80*2*2 = 420.
        HP = 100 + 80 * Game.level * Game.level;
        ATK = 40 + 40 * Game.level;
    }

    void Update()
    {
        // Death halts movement and removes the collider so no more triggers fire; every other
        // block below tests HP > 0, so they stay idle.
        if (HP <= 0)
        {
            ADLordOfDeath.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            // Destroy(gameObject) takes effect at the end of the frame, so this reward runs once;
            // at level 2 it adds 100 diamonds and 3888 * 2 = 7776 gold.
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead--;
                Game.Diamonds += 100;
                Game.Gold += 3888 * Game.level;
                Destroy(gameObject);
            }
        }
        // Hit reaction, skipped during a channel, so a hit taken then is handled once the channel
        // ends.
        if (BeHiting == true && HP > 0 && YC == false)
        {
            // Because of the && short-circuit, Behittimer only advances while not attacking; until
            // 0.3 seconds pass, the body stands still.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 0.3f)
            {
                ADLordOfDeath.Play("BeHit");
                BeHiting = false;
                MoveSpeed = -1;
                Zouwei = 0;
            }
            else
            {
                MoveSpeed = 0;
            }
        }


        // ZouweiTimer advances every frame but is reset only when the reroll happens; while
        // attacking it keeps growing, so a new roll comes on the first frame after Hiting clears.
        if (((ZouweiTimer += Time.deltaTime) >= 0.3f) && Hiting == false&&HP>0)//0.3s进行一次随机数
        {
            // Random.Range with ints excludes the upper bound, so the three outcomes map to Zouwei
            // 0, -1 and 1.
            ZouweiRD = Random.Range(0, 3);//0,1,2
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -1;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 1;
            }
            ZouweiTimer = 0;
        }


        if (YC == false&&HP>0)
        {
            // Velocity carries the forward walk while x is written directly to the Rigidbody
            // position; with Zouwei 1 and a 0.02 s frame, x grows by 0.02 and is clamped at 2.45.
            GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed; //向上移动
            GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);//左右移动  边缘卡住
        }
        if (YC == false&&HP>0)
        {
            // Waittimer only counts while not channelling, so a full cycle is 10 seconds of
            // walking plus the 5-second channel. Starting a channel clears FYZ, so the shield is
            // decided afresh each time.
            if ((Waittimer += Time.deltaTime) >= 10)
            {
                YC = true;
                Waittimer = 0;
                FYZ = false;
            }

        }
        if (YC == false&&HP>0)//载入Q2slot
        {
            // Q2slot is re-rolled every frame outside the channel, so the channel uses the value
            // from the last frame before YC turned true. The values 1 to 4 choose which Qwz slot
            // gets the large spirit Q2, so Qwz needs at least four entries.
            Q2slot = Random.Range(1, 5);//1,2,3,4 随机数范围 左闭右开
        }

        if (YC == true&&HP>0)
        {
            ADLordOfDeath.Play("Load");
            // Pins the body at x 0, y 3 on each frame of the channel; the movement block above is
            // skipped while YC is true.
            this.gameObject.transform.position = new Vector3(0, 3, transform.position.z);
            MoveSpeed = 0;
            Zouwei = 0;
            // Spirits spawn only while the static HaveQ is false. This class sets it true and
            // clears it only in Start, so later channels spawn nothing unless it is reset outside
            // this class.
            if (Q2slot == 1 && HaveQ == false)
            {
                // Qwz[0] to Qwz[3] receive one Q2 and three Q1, with Q2 at index Q2slot - 1; the
                // YCbaozha effect spawns at the body's pinned position.
                Instantiate(YCbaozha, this.transform.position, this.transform.rotation);
                Instantiate(Q2, Qwz[0].transform.position, Q2.transform.rotation);
                Instantiate(Q1, Qwz[1].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[2].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[3].transform.position, Q1.transform.rotation);
                HaveQ = true;
            }
            if (Q2slot == 2 && HaveQ == false)
            {
                Instantiate(YCbaozha, this.transform.position, this.transform.rotation);
                Instantiate(Q1, Qwz[0].transform.position, Q1.transform.rotation);
                Instantiate(Q2, Qwz[1].transform.position, Q2.transform.rotation);
                Instantiate(Q1, Qwz[2].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[3].transform.position, Q1.transform.rotation);
                HaveQ = true;
            }
            if (Q2slot == 3 && HaveQ == false)
            {
                Instantiate(YCbaozha, this.transform.position, this.transform.rotation);
                Instantiate(Q1, Qwz[0].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[1].transform.position, Q1.transform.rotation);
                Instantiate(Q2, Qwz[2].transform.position, Q2.transform.rotation);
                Instantiate(Q1, Qwz[3].transform.position, Q1.transform.rotation);
                HaveQ = true;
            }
            if (Q2slot == 4 && HaveQ == false)
            {
                Instantiate(YCbaozha, this.transform.position, this.transform.rotation);
                Instantiate(Q1, Qwz[0].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[1].transform.position, Q1.transform.rotation);
                Instantiate(Q1, Qwz[2].transform.position, Q1.transform.rotation);
                Instantiate(Q2, Qwz[3].transform.position, Q2.transform.rotation);
                HaveQ = true;
            }
            // YCtimer is reset only in the YCover block below, which runs in this same frame, so
            // each channel lasts about 5 seconds.
            if((YCtimer+=Time.deltaTime)>=5)//载入结束
            {
                YCover = true;
            }
         }
        // Ends the channel. Nothing in this class sets FYZ true, so the Hit branch runs only if
        // FYZ became true during the channel; FYZ then keeps its value through the next walk until
        // the next channel clears it.
        if (YCover == true&&HP>0)
        {
            YCtimer = 0;
            if (FYZ == true)
            {
                FYZtx.Play("FYZ");
                YC = false;
                YCover = false;
                ADLordOfDeath.Play("Hit");
                MoveSpeed = -1;
            }
            else if (FYZ == false)
            {
                FYZtx.Play("FYZoff");
                YC = false;
                YCover = false;
                ADLordOfDeath.Play("BeHit");
                MoveSpeed = -1;
            }
            Debug.Log("吟唱结束!!!" + YCover);
            Debug.Log("防御罩++" + FYZ);
        }
        Debug.Log("NPCHP" + HP);
    }

    /// <summary>
    /// Each block handles one player hit tag and uses PtAttack, JN1Attack, JN2Attack or JN3Attack
    /// in the same way; a collider has one tag, so at most one block runs per contact.
    /// </summary>
    void OnTriggerEnter(Collider other)//血量接收
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            if (FYZ == false)
            {
                // Range(0, 101) gives 0 to 100, so a HitRate of 80 hits on 81 of 101 rolls, and
                // any HitRate of 100 or more always hits.
                Gj = Random.Range(0, 101);//随机值0-100
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    // A roll above Crit is a normal hit; at or below Crit the damage is 1.5 times,
                    // truncated, so PtAttack 25 deals 37.
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.PtAttack;
                        // Text and colour are written to HPxianshi itself before cloning, so the
                        // clone shows them and HPxianshi keeps the last values: red for normal,
                        // orange for crit, cyan for a miss.
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.PtAttack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                    }
                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                }
                // Misses also trigger the BeHit pause, and resetting Behittimer restarts the 0.3
                // second wait.
                BeHiting = true;
                Behittimer = 0;
            }
            if (FYZ == true)
            {
                // Shielded hits skip the hit and crit rolls and deal a tenth by integer division:
                // 25 becomes 2, anything under 10 becomes 0, and no hit reaction starts.
                HP = HP - Player.PtAttack / 10;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.PtAttack / 10).ToString();
                Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
            }
        }

        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            if (FYZ == false)
            {
                Gj = Random.Range(0, 101);//随机值0-100
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN1Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN1Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                    }
                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            if (FYZ == true)
            {
                HP = HP - Player.JN1Attack / 10;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN1Attack / 10).ToString();
                Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
            }
        }

        // Works like the HitPt block with JN2Attack, but a landed hit, normal or crit, also spawns
        // JN2jz at the body; misses and shielded hits do not.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            if (FYZ == false)
            {
                Gj = Random.Range(0, 101);//随机值0-100
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN2Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                        Instantiate(JN2jz, this.transform.position, this.transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN2Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                        Instantiate(JN2jz, this.transform.position, this.transform.rotation);
                    }
                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            if (FYZ == true)
            {
                HP = HP - Player.JN2Attack / 10;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN2Attack / 10).ToString();
                Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
            }
        }

        // Works like the HitPt block with JN3Attack, and a landed unshielded hit also spawns JN3jz
        // at the body.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            if (FYZ == false)
            {
                Gj = Random.Range(0, 101);//随机值0-100
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP = HP - Player.JN3Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                        Instantiate(JN3jz, this.transform.position, this.transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN3Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                        Instantiate(JN3jz, this.transform.position, this.transform.rotation);
                    }
                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            if (FYZ == true)
            {
                HP = HP - Player.JN3Attack / 10;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN3Attack / 10).ToString();
                Instantiate(HPxianshi, this.transform.position, Quaternion.identity);
            }
        }


    }
    /// <summary>
    /// Leaving Chengbao ends the attack state, which lets Update resume rerolls and hit reactions,
    /// and clears the shared CbBehit.CbifBehit flag.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }
    /// <summary>
    /// While touching Chengbao the body stops and attacks whenever HitCd reaches 1; FYZ picks which
    /// of the two blocks fires.
    /// </summary>
    void OnTriggerStay(Collider other)//攻击
    {
        // MoveSpeed is zeroed on every stay call, so the walk stops until a hit reaction or the
        // channel end sets it back to -1.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 1 && FYZ == false)
                {
                    ADLordOfDeath.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, clamped to at least 1 and at most ATK; at
                    // level 1, ATK 80 against Def 30 takes 50, while Def 100 still takes 1.
                    Player.HpDown -= Mathf.Clamp((ATK - Player.Def), 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 1 && FYZ == true)
                {
                    ADLordOfDeath.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Shielded attacks use twice ATK, so at level 1 they take 160 - 30 = 130,
                    // still at least 1, and they spawn NpcHit2 instead of NpcHit1.
                    Player.HpDown -= Mathf.Clamp((ATK * 2 - Player.Def), 1, ATK * 2);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit2, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
