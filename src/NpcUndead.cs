/*
 * Drives one ranged enemy that walks along its own up axis with random sideways steps clamped to x
 * between -2.45 and 2.45, and stops to fire once its y is within 4 units above the player's. Start
 * scales HP and attack from Game.level; Update handles death, the pause after being struck,
 * strafing, movement and firing in that order; OnTriggerEnter rolls hit and crit for each player
 * attack tag. Each shot copies ATK into NPCfashe.ATK before spawning the fire prefab. On death it
 * removes its collider, waits three seconds, pays out rewards and destroys itself without an
 * explosion.
 */
using UnityEngine;

public class NpcUndead : MonoBehaviour {

    public int HP;
    int ATK ;//怪物攻击力
    float HitCd ;//攻击冷却参数
    float BeHitCd ;//被打CD参数
    /// <summary>
    /// Start takes the Animator from this object, so it must be assigned before Start runs.
    /// </summary>
    public GameObject Undead;//自身
    //攻击动画组件
    Animator ADUndead;
    float Deadtimer ;
    float Behittimer;//击退时间计数器
    /// <summary>
    /// Set and cleared within the same firing frame in Update.
    /// </summary>
    bool Hiting ;
    /// <summary>
    /// Set by every player attack trigger, hit or miss; while true, MoveSpeed is held at 0.
    /// </summary>
    bool BeHiting ;
    int ZouweiRD ;//走位随机数
    float Zouwei ;//走位X
    float ZouweiTimer ;//走位CD计时器
    /// <summary>
    /// Hit and crit rolls, each drawn from 0 to 100 inclusive.
    /// </summary>
    int Gj;
    int Bj;
    public GameObject Hitdian;//火焰发射点
    public GameObject HPxianshi;//显示生命值
    /// <summary>
    /// Left and right x limits applied to the Rigidbody after each sideways step.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    public GameObject JN2jz;//技能2命中效果
    public GameObject JN3jz;//技能3命中效果
    /// <summary>
    /// Forward speed along transform.up; 0 holds the skeleton in place.
    /// </summary>
    private float MoveSpeed = -0.4f;//怪物移动速度xie-
    /// <summary>
    /// Read on every frame for the y gap that gates firing and ends the hit pause, so it must be
    /// assigned.
    /// </summary>
    public GameObject player;
    public GameObject fire;
    // Use this for initialization
    void Start () {
        Game.NpcName = "不死骷髅";
        ADUndead = Undead.GetComponent<Animator>();
        // Level 3 gives HP 40+9*9 = 121 and ATK 4+12 = 16.
        HP = 40 + 9 * Game.level * Game.level;
        ATK = 4 + 4 * Game.level;
    }
	// Update is called once per frame
	void Update () {
        // Runs on every frame while dead; removing the collider stops further hits, and the object
        // lasts three seconds before removal.
        if (HP <= 0)
        {
            ADUndead.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;

            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3)
            {



                NPC.NPCdead--;
                Game.Diamonds += 3;
                // Gold scales with level: level 2 pays 777*2 = 1554.
                Game.Gold += 777*Game.level;
                Destroy(gameObject);
            }

        }





        if (BeHiting == true && HP > 0)
        {
            if (Hiting == false)
            {
                Behittimer += Time.deltaTime;

                // Ending the pause needs both 0.3 s since the last trigger and a y gap of at least
                // 4 to the player, so a skeleton still in range stays stopped after the timer runs
                // out.
                if (Behittimer >= 0.3)
                {
                    if (gameObject.transform.position.y - player.transform.position.y >= 4)
                    {
                        BeHiting = false;
                        MoveSpeed = -0.4f;
                    }
                }
                

            }
            if (BeHiting == true)
            {
                MoveSpeed = 0;
            }
        }


        ZouweiTimer += Time.deltaTime;
        // Every 0.3 s a roll of 0, 1 or 2 picks standing still, stepping left or stepping right at
        // 0.4 units per second.
        if (ZouweiTimer >= 0.3 && Hiting == false && HP > 0)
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


        //位置数值
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // The sideways step is clamped to the lane: x -2.4 minus 0.4*0.3 would be -2.52 and is
        // held at -2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp((GetComponent<Rigidbody>().position.x + (Zouwei * Time.deltaTime)), bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        Debug.Log("NPCHP" + HP);

        // Firing range is a y gap of at most 4; at exactly 4 this and the pause release above both
        // hold. Velocity was already written this frame, so the stop takes effect on the next one.
        if (gameObject.transform.position.y - player.transform.position.y <= 4&&HP>0)
        {
            MoveSpeed = 0;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;

                // HitCd keeps its value while out of range and is reset only after a shot, so the
                // first shot after entering range can come sooner than 0.5 s.
                if (HitCd >= 0.5)
                {
                    Zouwei = 0;
                    ADUndead.Play("Hit");
                    Hiting = true;
                    // NPCfashe.ATK is a static written just before each shot, so it holds the ATK
                    // of whichever skeleton fired last.
                    NPCfashe.ATK = ATK;
                    Instantiate(fire,Hitdian.transform.position, Hitdian.transform.rotation);
                    HitCd = 0;
                }

            }

            // Hiting is cleared on every in-range frame, so the checks earlier in Update see it
            // false on later frames.
            Hiting = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {


        // A collider has one tag, so at most one attack block runs per contact; a hit needs Gj <=
        // HitRate and a crit then needs Bj <= Crit.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    
                    ADUndead.Play("BeHit");
                    // Colour and text are set on HPxianshi before cloning, so the spawned number
                    // shows this red damage value.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // Crit damage truncates toward zero: PtAttack 15 deals (int)22.5 = 22.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    
                    ADUndead.Play("BeHit");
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

            // Misses also stop movement and restart the pause timer.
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
                    
                    ADUndead.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADUndead.Play("BeHit");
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
                    
                    ADUndead.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADUndead.Play("BeHit");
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
            // Lifting the skeleton 0.2 on y widens its gap to the player, on hit or miss, which
            // can move it out of firing range and toward the 4-unit release condition.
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

                    ADUndead.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADUndead.Play("BeHit");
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
            Behittimer= 0;
        }
    }
}
