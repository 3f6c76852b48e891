/*
 * Runs an elite enemy that cycles between rising, advancing and firing a projectile at the player;
 * it has no castle contact handling. Update drives the cycle with HitCd and fireTimer. After each
 * shot HitCd restarts, and the body rises along world y for 3 seconds. Once HitCd reaches 3 it
 * uses the advance speed, and it fires when its y is at most 3 above the player's, then holds
 * still for 3 seconds while Hiting. The shot's damage and the death state are passed through the
 * static NPCfasheLoop fields. Hit rolls, stagger, sideways drift and the death reward follow the
 * same pattern as the other elite enemy.
 */
using UnityEngine;

public class NpcBoneDrake : MonoBehaviour
{
    //NPC状态
    public int HP;
    /// <summary>
    /// Copied into NPCfasheLoop.ATK at each shot.
    /// </summary>
    private int ATK;
    /// <summary>
    /// Shot cooldown clock. It counts up only while Hiting is false, and a shot needs it at 3 or
    /// more.
    /// </summary>
    private float HitCd;
    private float BeHitCd;
    public GameObject BoneDrake;
    private Animator ADBoneDrake;
    private float Deadtimer;
    private float Behittimer;
    /// <summary>
    /// True for the 3 seconds after a shot, timed by fireTimer.
    /// </summary>
    private bool Hiting;
    private bool BeHiting;
    private int ZouweiRD;
    /// <summary>
    /// Sideways speed: 0, -1 or 1 units per second.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;

    //玩家技能随机率相关
    private int Gj;
    private int Bj;

    //移动速度
    private float MoveSpeed = -0.5f;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    /// <summary>
    /// Only its y position is read, to decide when to fire.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Projectile object spawned at Hitdian for each shot.
    /// </summary>
    public GameObject fire;
    private float fireTimer;
    public static bool fireON = false;
    /// <summary>
    /// bian1 and bian2 keep sideways drift between x = -2.45 and 2.45.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;


    // Use this for initialization
    void Start()
    {
        Game.NpcName = "[精英] 骨龙";

        ADBoneDrake = BoneDrake.GetComponent<Animator>();
        // At level 2, HP is 40+18*4 = 112 and ATK is 8+20 = 28.
        HP = 40+18* Game.level *Game.level;
        ATK = 8+10* Game.level;
    }

    // Update is called once per frame
    void Update()
    {
        ////hp
        if (HP <= 0)
        {
            ADBoneDrake.Play("Dead");
            CbBehit.CbifBehit = false;
            // Sets the static death flag in NPCfasheLoop every frame while dead.
            NPCfasheLoop.Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            // At level 3, the payout after 3 seconds is 10 diamonds and 1381*3 = 4143 gold.
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 10;
                Game.Gold += (1381*Game.level);
                Destroy(gameObject);
            }

        }
        //besiike
        if (BeHiting == true && HP > 0)
        {
            // Behittimer only advances while Hiting is false, so the stagger cannot end during the
            // 3 second firing hold.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 0.3f)
            {
                BeHiting = false;
                MoveSpeed = -0.5f;
            }
            else
                MoveSpeed = 0;
        }
        ////左右移动
        if ((ZouweiTimer += Time.deltaTime) >= 0.3f && Hiting == false && HP > 0)
        {
            // Every 0.3 seconds while not firing, ZouweiRD picks 0, 1 or 2 with equal chance.
            ZouweiRD = Random.Range(0, 3);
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

        Debug.Log("NPCHP" + HP);
        // The test also passes whenever the enemy is below the player. HitCd at 3 or more means
        // the upward phase has finished.
        if (gameObject.transform.position.y - player.transform.position.y <= 3&&HP>0&&Hiting == false)
        {
            if (HitCd >= 3f)
            {
                ADBoneDrake.Play("Hit");
                Hiting = true;
                // Damage is handed over through a static field before the projectile exists, so
                // NPCfasheLoop.ATK holds the value from the latest shot.
                NPCfasheLoop.ATK = ATK;
                Instantiate(fire, Hitdian.transform.position, Hitdian.transform.rotation);
                
            }
        }
        // While Hiting, the enemy stands still. After 3 seconds of fireTimer, both timers reset,
        // which starts the upward phase.
        if (Hiting == true && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if ((fireTimer += Time.deltaTime) >= 3f)//开火
            {
                Hiting = false;

                fireTimer = 0;
                HitCd = 0;
            }


        }
        if (Hiting == false)
        {
            // The addition runs before the HP test, so HitCd keeps counting even while dead.
            if (  (HitCd += Time.deltaTime) < 3 && HP > 0)
            {
                // MoveTowards moves at most Time.deltaTime per frame toward a target 3 units
                // higher, so with normal frame times this is a steady rise of 1 unit per second
                // along world y.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, Mathf.MoveTowards(gameObject.transform.position.y, gameObject.transform.position.y + 3, Time.deltaTime), gameObject.transform.position.z);

            }
        }



        if (Hiting == false)
        {
            // This runs after the stagger block, so once HitCd reaches 3 it sets the advance speed
            // even where the stagger had just set it to zero.
            if (HitCd >= 3f && HP > 0)
            {
                MoveSpeed = -0.5f;
            }
        }

        //Move
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // With x = -2.4, Zouwei -1 and a 0.1 s frame, the result of -2.5 is clamped to -2.45.
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);


    }

    /// <summary>
    /// Uses the same rolls: a hit when Gj is at most Player.HitRate, then a crit when Bj is at most
    /// Player.Crit, which deals 1.5 times the damage truncated, so a JN1Attack of 25 deals 37.
    /// Nothing here touches Hiting, so only the firing cycle changes it.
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
                    ADBoneDrake.Play("BeHit");

                    // Red marks a normal hit, orange a crit and light blue a miss. The text is set
                    // on HPxianshi before it is copied.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.PtAttack * 1.5);
                    ADBoneDrake.Play("BeHit");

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


            // Any attack, hit or miss, restarts the 0.3 second stagger.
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
                    ADBoneDrake.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN1Attack * 1.5);
                    ADBoneDrake.Play("BeHit");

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
                    ADBoneDrake.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    // The skill effect spawns only when the hit lands.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN2Attack * 1.5);
                    ADBoneDrake.Play("BeHit");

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

            // Skills 2 and 3 lift the body 0.2 units along world y on every trigger, whether it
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
                    ADBoneDrake.Play("BeHit");

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN3Attack * 1.5);
                    ADBoneDrake.Play("BeHit");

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
            // Lifts the body the same 0.2 units for skill 3.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);


            BeHiting = true;
            Behittimer = 0;
        }
        #endregion
    }
}
