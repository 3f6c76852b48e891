/*
 * Drives one melee enemy: Start scales its HP and attack from Game.level, Update moves it along
 * its own up axis with random sideways steps clamped to x between -2.45 and 2.45, and the trigger
 * callbacks handle player attacks and castle contact. OnTriggerEnter rolls hit and crit against
 * Player stats for each player attack tag, lowers HP and sets BeHiting, which Update turns into a
 * stop in forward movement. OnTriggerStay damages Player.HpDown at intervals while touching a
 * "Chengbao" collider and sets Hiting, which freezes strafing and the pause timer until
 * OnTriggerExit clears it. Once HP reaches zero, Update removes the collider, waits one second,
 * spawns the explosion, pays out rewards and destroys the object.
 */
using UnityEngine;

public class NpcSwampWorm : MonoBehaviour {

    public int HP;
    int ATK ;//怪物攻击力
    float HitCd ;//攻击冷却参数
    float BeHitCd ;//被打CD参数
    /// <summary>
    /// Start takes the Animator from this object, so it must be assigned before Start runs.
    /// </summary>
    public GameObject SwampWorm;//自身
    //攻击动画组件
    Animator ADSwampWorm;
    /// <summary>
    /// Seconds spent dead; the object is destroyed once this reaches 1.
    /// </summary>
    float Deadtimer ;
    float Behittimer;//击退时间计数器
    /// <summary>
    /// Set by the first castle strike and cleared only when the worm leaves the Chengbao trigger.
    /// </summary>
    bool Hiting ;
    /// <summary>
    /// Set by every player attack trigger, hit or miss; while true, MoveSpeed is held at 0.
    /// </summary>
    bool BeHiting ;
    private float MoveSpeed = -0.5f;//怪物移动速度xie-
    int ZouweiRD ;//走位随机数
    float Zouwei ;//走位X
    float ZouweiTimer ;//走位CD计时器
    /// <summary>
    /// Hit and crit rolls, each drawn from 0 to 100 inclusive and compared with Player.HitRate and
    /// Player.Crit.
    /// </summary>
    int Gj;
    int Bj;
    public GameObject NpcHit1;//命中点
    public GameObject Hitdian;//火焰发射点
    public GameObject HPxianshi;//显示生命值
    /// <summary>
    /// Left and right x limits applied to the Rigidbody after each sideways step.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    public GameObject baozha;//爆炸预设
    public GameObject JN2jz;//技能2命中效果

    public GameObject JN3jz;//技能3命中效果
    // Use this for initialization
    void Start () {
        Game.NpcName = "沼泽蠕虫";
        ADSwampWorm = SwampWorm.GetComponent<Animator>();
        // Health grows with the square of the level and attack grows linearly: level 2 gives HP
        // 30+10*4 = 70 and ATK 8+10 = 18.
        HP = 30+10*Game.level*Game.level;
        ATK = 8 + 5 * Game.level;
    }
	// Update is called once per frame
	void Update () {
        // Runs on every frame while dead; it clears the shared castle-hit flag, and removing the
        // collider stops further trigger callbacks.
        if (HP <= 0)
        {
            ADSwampWorm.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead"+NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());


            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 1)
            {
                Instantiate(baozha,gameObject.transform.position,gameObject.transform.rotation);
                // Explosion damage is ten times the clamped melee damage: ATK 18 against Def 5
                // gives 13*10 = 130, and any Def of 17 or more gives the floor of 1*10 = 10.
                Baozha.baozhaATK=Mathf.Clamp(ATK-Player.Def,1,ATK)*10;
                NPC.NPCdead--;
                Game.Diamonds+=3;
                // Gold scales with level: level 3 pays 588*3 = 1764.
                Game.Gold+= 588*Game.level;
                Destroy(gameObject);
            }
       
            
        }

        if (BeHiting == true && HP > 0)
        {
            // The pause timer only advances while the worm is not striking the castle.
            if (Hiting == false)
            {
                Behittimer += Time.deltaTime;

                // Movement resumes after 1 s of accumulated pause. Each hit resets Behittimer,
                // which restarts the full second.
                if (Behittimer >= 1)
                {
                    BeHiting = false;
                    MoveSpeed = -0.5f;
                }

            }
            if (BeHiting == true)
            {
                MoveSpeed = 0;
            }
        }

        //走位
        ZouweiTimer += Time.deltaTime;
        // The timer keeps counting while striking or dead, so a new direction is rolled on the
        // first frame after Hiting clears.
        if (ZouweiTimer >= 0.2 && Hiting == false && HP > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so the roll is 0, 1 or 2:
            // stand still, step left or step right at 0.5 units per second.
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


        //位置数值
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Forward motion goes through velocity, while the sideways step is written straight to the
        // position and clamped: x 2.4 plus 0.5*0.2 would be 2.5 and is held at 2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp((GetComponent<Rigidbody>().position.x + (Zouwei * Time.deltaTime)), bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log("NPCHP" + HP);

    }
    //点与点的碰撞





    void OnTriggerEnter(Collider other)
    {


        // A collider has one tag, so at most one of the four attack blocks runs per contact. A hit
        // needs Gj <= HitRate, so HitRate 90 succeeds on 91 of 101 rolls; a crit then needs Bj <=
        // Crit.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    
                    ADSwampWorm.Play("BeHit");
                    // Colour and text are written on the HPxianshi object before cloning, so each
                    // spawned number carries the values set here: red for a normal hit.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // Crit damage truncates toward zero: PtAttack 15 deals (int)22.5 = 22, and the
                    // orange text shows the same truncated value.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            // A miss still spawns a cyan "Miss!!" label.
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Misses also stop movement and restart the one-second pause.
            BeHiting = true;
            Behittimer = 0;

        }





        // Same roll and display as the basic attack, using JN1Attack.
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN1Attack;
                    
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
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

        // Skill 2 also spawns the JN2jz effect on a hit.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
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
            // This 0.2 upward push on world y applies on hit and miss alike, and only for skills 2
            // and 3.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }



        // Skill 3 follows the skill 2 path with JN3Attack and the JN3jz effect.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;

                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADSwampWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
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





    }



    void OnTriggerExit(Collider other)
    {
        // Leaving the castle clears Hiting, so strafing rolls and the pause timer can run again.
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    //进入触发器：攻击
    void OnTriggerStay(Collider other)
    {




        // While touching the castle, forward and sideways movement stop; HitCd is reset only after
        // a strike, so time built up during an earlier contact counts toward the next one.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;
                if (HitCd >= 0.7f)
                {
                    ADSwampWorm.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage per strike is ATK minus Player.Def, at least 1 and at most ATK: ATK
                    // 18 with Def 5 takes 13 every 0.7 s.
                    Player.HpDown = Player.HpDown - Mathf.Clamp((ATK - Player.Def), 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    // The strike effect spawns at Hitdian with its rotation.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }

            }         
        }
    }
}
