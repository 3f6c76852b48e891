/*
 * Drives one enemy that advances along its negative up axis while drifting sideways at random
 * inside a fixed x band, takes rolled damage from player attack triggers, and attacks the castle
 * while touching it. Start scales HP and ATK from Game.level. Update runs the death countdown, the
 * hit stagger and the wander re-roll, and then writes the Rigidbody velocity and position. The
 * trigger callbacks only change HP and the BeHiting, Hiting, MoveSpeed and Zouwei fields, which
 * Update reads on later frames. State is shared with the rest of the game through the static
 * members of Player, Game, NPC and CbBehit.CbifBehit.
 */
using UnityEngine;

public class NpcJJchong : MonoBehaviour
{
    public int HP;
    private int ATK;

    /// <summary>
    /// Negative, so the velocity set in Update points along -transform.up.
    /// </summary>
    private float MoveSpeed = -1.0f; //行走速度
    /// <summary>
    /// bian1 and bian2 are the x limits that the sideways drift is clamped to in Update.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2=  2.45f;
    /// <summary>
    /// HitCd adds up time spent touching the castle; leaving does not clear it, so a partial wait
    /// carries over to the next contact.
    /// </summary>
    private float HitCd;
    private float BeHitCd;

    /// <summary>
    /// JJchong supplies the Animator that plays Dead, BeHit and Hit.
    /// </summary>
    public GameObject JJchong;

    private Animator ADJJchong;

    /// <summary>
    /// Deadtimer counts seconds since HP reached zero; rewards and destruction happen once it
    /// reaches 3.
    /// </summary>
    private float Deadtimer;
    private float Behittimer; //受击动画计时器
    private bool Hiting; //机器人是否处于攻击状态
    private bool BeHiting; //机器人敌人是否处于受击状态
    private int ZouweiRD;
    /// <summary>
    /// Zouwei is the sideways speed in x units per second, one of 0, -1 or 1; ZouweiTimer controls
    /// how often it is re-rolled.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;

    private int Gj; //命中判断
    private int Bj; //暴击判断

    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// HPxianshi's TextMesh is edited and then copied by Instantiate for every damage or Miss
    /// popup.
    /// </summary>
    public GameObject HPxianshi;

    public GameObject JN2jz;// 技能2的警戒范围
    public GameObject JN3jz; // 技能3的警戒范围
    // Use this for initialization
    void Start()
    {
        Game.NpcName = "荆棘虫";
        ADJJchong = JJchong.GetComponent<Animator>();
        // Example: at Game.level 2, HP is 30 + 2*2*8 = 62 and ATK is 3 + 2*3 = 9.
        HP = 30 + Game.level*Game.level*8;
        ATK = 3+ Game.level*3;
        
    }

    // Update is called once per frame
    void Update()
    {
        // HP can be below zero here, since damage is subtracted without a floor; this branch
        // repeats every frame until the object is destroyed, replaying Dead, clearing the
        // castle-hit flag and zeroing motion each time.
        if (HP <= 0)
        {
            ADJJchong.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0; //停止移动
            Zouwei = 0;
            // Removes the collider on this object; the trigger callbacks also check HP > 0, so a
            // dead enemy takes no damage and makes no castle attacks.
            Destroy(gameObject.GetComponent<Collider>());
           
            
            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3.0f)
            {
                 
                // Destroy takes effect after this frame, so the counter change and the rewards
                // apply once; at level 3 the gold added is 488*3 = 1464.
                NPC.NPCdead--;
                Game.Diamonds += 2;
                Game.Gold += 488 * Game.level;
                Destroy(gameObject);

            }
        }

        // BeHiting is set by every player attack trigger, even a Miss; each new hit resets
        // Behittimer to zero, which lengthens the pause.
        if (BeHiting == true && HP > 0) //敌人如果正在走动且被击中
        {
            if (Hiting == false) //如果没处于攻击状态
            {
                Behittimer += Time.deltaTime; //增加行走停顿时间

                if (Behittimer >= 0.5f) //行走停顿时间到
                {
                    BeHiting = false;
                    // After the 0.5 second pause the forward speed becomes -2; this is the only
                    // assignment that restores movement after OnTriggerStay set it to zero.
                    MoveSpeed = -2;
                }
                else
                    MoveSpeed = 0;
            }
            else //如果正在攻击
                MoveSpeed = 0;
        }

        ZouweiTimer += Time.deltaTime;
        // No re-roll happens while attacking. Random.Range with ints excludes its upper bound, so
        // ZouweiRD is 0, 1 or 2 with equal chance.
        if (ZouweiTimer >= 0.5f && Hiting == false && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD "+ ZouweiRD);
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




        // Velocity is overwritten every frame, and x is then moved by Zouwei*deltaTime and
        // clamped; e.g. x 2.4, Zouwei 1 and deltaTime 0.1 give 2.5, clamped to 2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed; //敌人移动
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(this.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), this.GetComponent<Rigidbody>().position.y, this.GetComponent<Rigidbody>().position.z); //敌人移动
        Debug.Log("NPCHP" + HP);
        
    }

   

    /// <summary>
    /// All four player attack tags use the same rolls: Gj and Bj are drawn from 0 to 100 inclusive,
    /// so HitRate 80 hits on 81 of 101 values and HitRate 100 always hits; a crit deals
    /// (int)(attack*1.5), truncated, e.g. 7 gives 10.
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
                    // No floor on HP; Update detects death on a later frame.
                    this.HP = this.HP - Player.PtAttack;
                    ADJJchong.Play("BeHit");
                    // Color and text go onto HPxianshi before Instantiate so the spawned copy
                    // shows them; red marks a normal hit, orange a crit and light blue a Miss.
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.PtAttack * 1.5);
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5) ;
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }              
            }
            if (Gj > Player.HitRate) //如果没能命中
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Set even on a Miss, so every attack trigger starts the stagger pause in Update.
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
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                 }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN1Attack * 1.5);
                    ADJJchong.Play("BeHit");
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
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    // A skill 2 hit, normal or critical, also spawns JN2jz at this enemy's
                    // position and rotation.
                    Instantiate(JN2jz, this.transform.position, this.transform.rotation);
                    
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN2Attack * 1.5);
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5) ;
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
            // Skill 2 and skill 3 lift the body 0.2 units on y, whether they hit or miss.
            GetComponent<Rigidbody>().position = new Vector3(this.GetComponent<Rigidbody>().position.x, this.GetComponent<Rigidbody>().position.y+0.2f, this.GetComponent<Rigidbody>().position.z);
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
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = Color.red;
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(JN3jz, this.transform.position, this.transform.rotation);
                    
                }
                if (Bj <= Player.Crit) //如果暴击了
                {
                    this.HP = this.HP - (int)(Player.JN3Attack * 1.5);
                    ADJJchong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5) ;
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
    /// Leaving the castle ends the attack state, which lets the wander re-roll resume, and clears
    /// the shared CbBehit.CbifBehit flag.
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
    /// Runs each physics step while touching the castle; Time.deltaTime here returns the fixed
    /// timestep, so an attack lands about every 0.5 seconds of contact.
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
                    ADJJchong.Play("Hit"); //机器人进入攻击状态
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, clamped between 1 and ATK; e.g. ATK 9 with
                    // Def 4 deals 5, and with Def 12 deals 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK) ;
                    HitCd = 0.0f;
                    Debug.Log(Player.HpDown);
                    // NpcHit1 is spawned at Hitdian's position and rotation on each landed attack.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }

    
}
