/*
 * Runs one slower enemy that moves backwards along transform.up until it stands in a castle
 * trigger, then strikes it every 1.5 seconds of contact. Hits from player attack triggers lower HP
 * after hit and crit rolls and stall its movement for half a second. At zero HP it plays a death
 * animation, then pays rewards and removes itself. The trigger callbacks only set flags and speeds
 * (BeHiting, Hiting, MoveSpeed, Zouwei), and Update turns them into rigidbody motion each frame.
 */
using UnityEngine;

public class NpcZombie : MonoBehaviour
{
    /// <summary>
    /// Public and unclamped, so it can end up negative. Update treats any value of zero or less as
    /// death.
    /// </summary>
    public int HP;
    int ATK;
    float HitCd = 0, BeHitCd = 0;
    /// <summary>
    /// Update restores this same -0.4 once the hit stun ends, so both values must match.
    /// </summary>
    float MoveSpeed = -0.4F;
    public GameObject Zombie;//模型
    Animator ADZombie;//动画
    float Deadtimer = 0;
    float Behittimer = 0;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei = 0;//走位
    float ZouweiTimer = 0;//走位判断计时器
    int Gj;//攻击判断
    int Bj;//暴击判断
    public GameObject NpcHit1;//攻击1声音碰撞
    public GameObject Hitdian;//攻击点
    public GameObject HPxianshi;//血量显示
    public GameObject JN2jz;//角色碰撞效果
    public GameObject JN3jz;//角色碰撞效果
    //移动边界
    float bian1 = -2.45F;
    float bian2 = 2.45F;
    // Use this for initialization
    void Start()
    {
        Game.NpcName = "亡灵战士";
        ADZombie = Zombie.GetComponent<Animator>();//动画
        // At level 3, HP = 50 + 10*3*3 = 140 and ATK = 5 + 10*3 = 35.
        HP = 50 + 10 * Game.level * Game.level;
        ATK = 5 + 10 * Game.level;
    }
    // Update is called once per frame
    void Update()
    {

        //怪物死亡
        if (HP <= 0)
        {
            // Repeats every frame while the 3 second timer runs. Removing the collider ends all
            // trigger callbacks, so the corpse takes no more hits.
            ADZombie.Play("Dead");
            // Cleared on death as well as on leaving the castle, so the flag does not stay set
            // after this enemy can no longer strike.
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer = Deadtimer + Time.deltaTime;
            // Runs once, because the object is destroyed right after. At level 3 the payout is 3
            // diamonds and 4*235*3 = 2820 gold, and NPC.NPCdead drops by one.
            if (Deadtimer >= 3)
            {
                NPC.NPCdead--;
                Game.Diamonds = Game.Diamonds + 3;//奖励钻石
                Game.Gold = Game.Gold + 4 * 235 * Game.level;//奖励金币=4*235*等级
                Destroy(gameObject);
            }
        }

        //怪物受击
        if (BeHiting && HP > 0)
        {
            // A hit freezes movement for 0.5 seconds after the most recent hit. While the enemy is
            // striking the castle, the timer is paused and the enemy stays frozen.
            if (!Hiting)
            {
                Behittimer = Behittimer + Time.deltaTime;
                if (Behittimer >= 0.5f)
                {
                    BeHiting = false;
                    MoveSpeed = -0.4F;
                }
                else
                {
                    MoveSpeed = 0F;
                }
            }
            else
            {
                MoveSpeed = 0F;
            }

        }

        //怪物移动，走位随机方式
        ZouweiTimer = ZouweiTimer + Time.deltaTime;
        // The drift check runs every 0.3 seconds, only while not attacking and alive. Its three
        // outcomes, 0, -0.4 and 0.4, are equally likely.
        if (ZouweiTimer >= 0.3f && !Hiting && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -0.4F;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 0.4F;
            }
            ZouweiTimer = 0;
        }
        // MoveSpeed becomes the velocity every frame, and the drift is added straight to the
        // position. For example, x = -2.43 with Zouwei -0.4 and a 0.1 s frame gives -2.47, which
        // is clamped to -2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;//移动
        //限制移动范围
        GetComponent<Rigidbody>().position = new Vector3(
        Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),//X轴
        GetComponent<Rigidbody>().position.y,//Y轴
        GetComponent<Rigidbody>().position.z//Z轴
        );
        Debug.Log("NPCHP" + HP);
    }

    /// <summary>
    /// Every tag branch draws Gj and Bj from 0 to 100 inclusive. A hit needs Gj &lt;= HitRate and a
    /// critical needs Bj &lt;= Crit, so a Crit of 20 makes 21 of 101 hits critical. Misses still
    /// restart the stun.
    /// </summary>
    void OnTriggerEnter(Collider other)//碰撞触发器，受击事件
    {
        //受普通攻击
        if (other.gameObject.tag == ("HitPt") && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)//命中率
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)//暴击率
                {
                    HP = HP - Player.PtAttack;//伤害
                    ADZombie.Play("BeHit");
                    // The settings go on HPxianshi itself, then a copy is spawned at the enemy's
                    // position carrying that red number.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)//暴击率
                {
                    // For example, PtAttack 9 gives (int)13.5 = 13 damage, shown in orange.
                    HP = HP - (int)(Player.PtAttack * 1.5);//伤害，目前为1.5倍
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)//命中率
            {
                // A miss shows cyan "Miss!!" text and leaves HP unchanged.
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0;
        }


        //受技能1攻击
        if (other.gameObject.tag == ("HitJN1") && HP > 0)
        {
            // Same rolls as the normal attack, with Player.JN1Attack as the base damage.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)//命中率
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)//暴击率
                {
                    HP = HP - Player.JN1Attack;//伤害
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN1Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)//暴击率
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);//伤害，目前为1.5倍
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)//命中率
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0;
        }
        //受技能2攻击
        if (other.gameObject.tag == ("HitJN2") && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)//命中率
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)//暴击率
                {
                    HP = HP - Player.JN2Attack;//伤害
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN2Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // Skill 2 adds the JN2jz effect on both normal and critical hits.
                    Instantiate(JN2jz, transform.position, transform.rotation);//碰撞效果
                }
                if (Bj <= Player.Crit)//暴击率
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);//伤害，目前为1.5倍
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);//碰撞效果
                }
            }
            if (Gj > Player.HitRate)//命中率
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // The 0.2 lift in y happens even on a miss.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,
                GetComponent<Rigidbody>().position.y + 0.2F, GetComponent<Rigidbody>().position.z);//受伤后撞击目标产生击飞效果
            BeHiting = true;
            Behittimer = 0;
        }

        //受技能3攻击
        if (other.gameObject.tag == ("HitJN3") && HP > 0)
        {
            // Skill 3 mirrors skill 2 with JN3Attack and JN3jz.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)//命中率
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)//暴击率
                {
                    HP = HP - Player.JN3Attack;//伤害
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN3Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);//碰撞效果
                }
                if (Bj <= Player.Crit)//暴击率
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);//伤害，目前为1.5倍
                    ADZombie.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);//碰撞效果
                }
            }
            if (Gj > Player.HitRate)//命中率
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x,
                GetComponent<Rigidbody>().position.y + 0.2F, GetComponent<Rigidbody>().position.z);//受伤后撞击目标产生击飞效果
            BeHiting = true;
            Behittimer = 0;
        }
    }

    /// <summary>
    /// Clearing Hiting here is what lets Update resume the stun countdown and the random drift.
    /// </summary>
    void OnTriggerExit(Collider other)//碰撞器出碰撞体后，设置成停止
    {
        if (other.gameObject.tag == "Chengbao")//怪碰撞到城堡
        {
            Hiting = false;
            CbBehit.CbifBehit = false;//受击关闭
        }
    }

    void OnTriggerStay(Collider other)//碰撞器在碰撞体后，执行方法
    {
        //攻击城堡
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            // Contact with the castle zeroes both speeds. HitCd adds up until it reaches 1.5
            // seconds, then a strike fires and the count restarts.
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                HitCd = HitCd + Time.deltaTime;
                if (HitCd >= 1.5F)//攻击速度节点
                {
                    ADZombie.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;//受击开启
                    // With ATK 35 and Def 10, the damage is 25. Any Def of 34 or more still deals
                    // 1.
                    Player.HpDown = Player.HpDown - Mathf.Clamp(ATK - Player.Def, 1, ATK);//计算伤害
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    // NpcHit1 is spawned at Hitdian's transform, not at the enemy.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);//产生攻击判定生成在角色身上
                }
            }
        }
    }
}
