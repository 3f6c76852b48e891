/*
 * Runs an elite enemy that moves opposite its own up axis, drifts sideways at random, takes
 * randomized damage from player attacks and strikes the castle while touching it. Update handles
 * death, stagger recovery and movement each frame. The trigger callbacks only change HP, the
 * Hiting and BeHiting flags and the speed fields, and Update then applies those speeds to the
 * Rigidbody. Damage and rewards come from shared static state in Game and Player, and castle
 * contact is mirrored into CbBehit.CbifBehit. Once HP falls to zero or below, a three second delay
 * runs before rewards are paid and the object is destroyed.
 */
using UnityEngine;

public class NpcBeliel : MonoBehaviour
{
    //NPC状态
    public int HP;
    /// <summary>
    /// Damage per castle strike. Start sets it from Game.level, and OnTriggerStay reduces it by
    /// Player.Def.
    /// </summary>
    private int ATK;
    /// <summary>
    /// Seconds accumulated while touching the castle. A strike happens each time it reaches 0.7,
    /// and leaving the castle does not reset it.
    /// </summary>
    private float HitCd;
    private float BeHitCd;
    public GameObject Beliel;
    private Animator ADBeliel;
    /// <summary>
    /// Time since HP first reached zero or below; the object is removed once it reaches 3.
    /// </summary>
    private float Deadtimer;
    /// <summary>
    /// Seconds since the last trigger hit. Every OnTriggerEnter region resets it, and it only
    /// counts while Hiting is false.
    /// </summary>
    private float Behittimer;
    /// <summary>
    /// True from the first castle strike until the castle trigger is left; it blocks stagger
    /// recovery and sideways re-rolls.
    /// </summary>
    private bool Hiting;
    /// <summary>
    /// Set by any player attack, including a miss, and cleared by Update after the 0.3 second
    /// stagger.
    /// </summary>
    private bool BeHiting;
    private int ZouweiRD;
    /// <summary>
    /// Sideways speed in units per second: 0, -0.3 or 0.3.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;

    //玩家技能随机率相关
    private int Gj;
    /// <summary>
    /// Gj and Bj hold the last hit and crit rolls, each an integer from 0 to 100 inclusive.
    /// </summary>
    private int Bj;

    //移动速度
    private float MoveSpeed = -0.5f;
    /// <summary>
    /// Effect spawned at Hitdian on each castle strike.
    /// </summary>
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// Floating text object. Its TextMesh is set and then copied at the enemy's position for every
    /// damage number or miss.
    /// </summary>
    public GameObject HPxianshi;
    /// <summary>
    /// JN2jz and JN3jz are spawned when the matching skill lands.
    /// </summary>
    public GameObject JN2jz;
    public GameObject JN3jz;
    /// <summary>
    /// bian1 and bian2 keep sideways drift between x = -2.45 and 2.45.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;


    // Use this for initialization
    void Start()
    {
        Game.NpcName = "[精英] 贝利亚";
        ADBeliel = Beliel.GetComponent<Animator>();
        // Health grows with the square of the level and attack grows linearly: at level 2, HP is
        // 55+20*4 = 135 and ATK is 18+26 = 44.
        HP = 55+20* Game.level *Game.level;
        ATK = 18+13* Game.level;
    }

    // Update is called once per frame
    void Update()
    {
        ////hp
        if(HP <= 0)
        {
            // Runs every frame while dead, so the animation, the cleared castle flag and the zero
            // speeds are set again until the object is gone.
            ADBeliel.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead"+NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            // Removing the collider stops further trigger callbacks from player attacks and the
            // castle.
            Destroy(gameObject.GetComponent<Collider>());
            // At level 3, the payout after 3 seconds is 10 diamonds and 1588*3 = 4764 gold.
            if((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 10;
                Game.Gold += (1588*Game.level );
                Destroy(gameObject);
            }
            
        }
        //besiike
        if (BeHiting == true&&HP>0)
        {
            // Short-circuit order matters here: Behittimer only advances while Hiting is false, so
            // a staggered enemy that is also striking the castle stays stopped.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 0.3f)
            {
                BeHiting = false;
                MoveSpeed = -0.5f ;
            }
            else
                MoveSpeed = 0;
        }
        ////左右移动
        if((ZouweiTimer += Time.deltaTime )>= 0.3f && Hiting == false&&HP>0)
        {
            // Integer Random.Range excludes the upper bound, so ZouweiRD is 0, 1 or 2 with equal
            // chance.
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
        //Move
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Sideways drift is written straight into the position and clamped: x = 2.44 with Zouwei
        // 0.3 and a 0.1 s frame gives 2.47, which is clamped to 2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z);

        Debug.Log("NPCHP" + HP);
    }

    /// <summary>
    /// Each region handles one attack tag with the same two rolls. The attack hits when Gj is at
    /// most Player.HitRate, so a HitRate of 100 always hits, and it crits when Bj is at most
    /// Player.Crit. The HP &gt; 0 test ignores attacks during the death delay.
    /// </summary>
    void OnTriggerEnter(Collider other) //碰撞检测
    {
        #region 平A
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);

            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {

                    HP -= Player.PtAttack;
                    ADBeliel.Play("BeHit");

                    // Color marks the outcome: red for a normal hit, orange for a crit and light
                    // blue for a miss. The text is written to HPxianshi before Instantiate, so the
                    // copy shows it.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // Crit damage is 1.5 times the base, truncated toward zero: a PtAttack of 15
                    // deals 22.
                    HP -= (int)(Player.PtAttack * 1.5);
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }


            // Even a miss sets the stagger and restarts its 0.3 second timer.
            BeHiting = true;
            Behittimer = 0;
        }
        #endregion
        #region 大招1
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);

            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {

                    HP -= Player.JN1Attack;
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN1Attack * 1.5);
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }


            BeHiting = true;
            Behittimer = 0;
        }
        #endregion
        #region 大招2
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);

            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {

                    HP -= Player.JN2Attack;
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    // The skill effect appears only when the hit lands, for both normal and
                    // critical results.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN2Attack * 1.5);
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            // Skills 2 and 3 push the enemy 0.2 units along world y on every trigger, whether it
            // hits or misses.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
        #endregion
        #region 大招3
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);

            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {

                    HP -= Player.JN3Attack;
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN3Attack * 1.5);
                    ADBeliel.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);


            BeHiting = true;
            Behittimer = 0;
        }
        #endregion
    }

    /// <summary>
    /// Leaving the castle trigger ends the attack state, so Update can resume stagger recovery and
    /// sideways re-rolls.
    /// </summary>
    void OnTriggerExit(Collider other) 
    {
        if (other.gameObject.tag == "Chengbao" )
        {
            Hiting = false;            
            CbBehit.CbifBehit = false;
        }
    }
    /// <summary>
    /// Called on each physics step of castle contact. HitCd accumulates here, so strikes land every
    /// 0.7 seconds of contact, and leftover time from an earlier contact can make the first strike
    /// come sooner.
    /// </summary>
    void OnTriggerStay(Collider other) //碰撞检测
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0 )
        {
            MoveSpeed = 0;
            Zouwei = 0;

            if(HP>0)
            {
                if ((HitCd += Time.deltaTime) >= 0.7f)
                {
                    ADBeliel.Play("Hit");
                    Hiting = true;
                    
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, kept between 1 and ATK: with ATK 44, a Def
                    // of 10 costs 34 HP, while a Def of 50 still costs 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
