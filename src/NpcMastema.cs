/*
 * Drives one ranged elite enemy that walks along its negative up axis and drifts sideways at
 * random between fixed x bounds. It shoots once it is within 5 units of the player along y. Start
 * scales HP and attack by Game.level. Update handles death, stun, drift, motion and the timed
 * shot, and OnTriggerEnter rolls hit and crit for each player attack tag. The player reference is
 * read every frame for the y-distance test, which gates both shooting and recovery from a stun.
 */
using UnityEngine;

public class NpcMastema : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the level. Any value at or below zero starts the death sequence in Update.
    /// </summary>
    public int HP;
    int ATK;
    float HitCd;
    /// <summary>
    /// Starts at -0.5, so velocity points against transform.up. Once a stun, range or death sets it
    /// to zero, only the stun-recovery branch restores it, and only when this enemy is at least 5
    /// units above the player in y.
    /// </summary>
    float MoveSpeed=-0.5f;
    private float bian1 = -0.245f * 10f;
    private float bian2 = 0.245f * 10f;
    public GameObject Mastema;
    Animator ADMastema;
    float Deadtimer;
    /// <summary>
    /// Template for the floating damage text. Its colour and text are set just before each
    /// Instantiate, so the copy shows them.
    /// </summary>
    public GameObject HPxianshi;
    float BeHitCd;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;
    int Gj;
    int Bj;
    public GameObject Hitdian;
    public GameObject JN2jz;
    public GameObject JN3jz;
    /// <summary>
    /// Must be assigned, because Update reads its position every frame for the range test.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Projectile prefab, spawned at Hitdian on each shot.
    /// </summary>
    public GameObject fire;

    void Start()
    {
        Game.NpcName = "[精英] 莫斯提马";
        ADMastema = Mastema.GetComponent<Animator>();
        // At level 2, HP is 50 + 18*2*2 = 122 and ATK is 12 + 10*2 = 32.
        HP = 50 + 18 * Game.level * Game.level;
        ATK = 12 + 10 * Game.level;
    }
    void Update()
    {
        // Same 3 second death timer as the melee kind. The collider is removed on the first frame,
        // and the reward of 10 diamonds plus 1488 gold per level is paid once at the end.
        if (HP <= 0)
        {
            ADMastema.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 10;
                Game.Gold += 1488 * Game.level;

                Destroy(gameObject);
            }
        }
        if (BeHiting == true && HP > 0)
        {

            if (Hiting == false)
            {
                Behittimer += Time.deltaTime;
                // After 0.3 seconds, the stun ends only if this enemy is still 5 or more units
                // above the player in y. If it is closer, MoveSpeed stays 0 and BeHiting stays
                // set.
                if (Behittimer >= 0.3f)
                {     
                    if(gameObject.transform.position.y - player.transform.position.y >= 5)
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
            else
            {
                MoveSpeed = 0;
            }

        }
        // Rerolls the drift every 0.3 seconds with three equally likely outcomes, at a speed of 1,
        // so x can shift up to 0.3 units between rerolls.
        ZouweiTimer += Time.deltaTime;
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
                Zouwei = -1f;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 1f;
            }
            ZouweiTimer = 0;
        }

        // Velocity carries the forward motion, while x is written directly to the rigidbody
        // position and clamped to -2.45..2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3(
             Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y,
            GetComponent<Rigidbody>().position.z
            );

        Debug.Log("NPCHP" + HP);
        // In range, MoveSpeed is set to 0 after this frame's velocity has been applied, so the
        // stop takes effect from the next frame. At a y distance of exactly 5, this block and the
        // stun-recovery condition are both true.
        if(gameObject.transform.position.y - player.transform.position.y <= 5 && HP > 0)
        {
            MoveSpeed = 0;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;
                // Every 0.8 seconds in range, one shot fires. Drift stops, and the attack value is
                // written to the static NPCfashe.ATK just before the fire prefab is spawned at
                // Hitdian.
                if (HitCd >= 0.8f)
                {
                    Zouwei = 0;
                    ADMastema.Play("Hit");
                    Hiting = true;
                    NPCfashe.ATK = ATK;
                    Instantiate(fire, Hitdian.transform.position,Hitdian.transform.rotation);
    
                    HitCd = 0;
                }
            }
            // Hiting is cleared at the end of this block on each frame, so the checks at the top
            // of the next Update see it as false.
            Hiting = false;
        }
    }

    void OnTriggerEnter(Collider other)   //触发条件为两Collider中isTrigger = True  
    {
        // Same rolls as the melee kind. A hit needs Gj in 0..100 at most Player.HitRate, and a
        // crit needs Bj at most Player.Crit, dealing 1.5 times damage truncated, so 21 becomes 31.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Any trigger with these tags, hit or miss, restarts the 0.3 second stun.
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN1Attack;
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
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
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The JN2 effect appears only when the skill lands, at the enemy's position
                    // and rotation.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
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
            // Pushes the enemy 0.2 along y even on a miss. This raises its y difference to the
            // player at once, which feeds the range test.
            GetComponent<Rigidbody>().position = new Vector3(
            GetComponent<Rigidbody>().position.x,
            GetComponent<Rigidbody>().position.y + 0.2F,
            GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADMastema.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The JN3 effect appears only when the skill lands.
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Same 0.2 push along y as in the JN2 branch, written directly to the rigidbody
            // position.
            GetComponent<Rigidbody>().position = new Vector3(
            GetComponent<Rigidbody>().position.x,
            GetComponent<Rigidbody>().position.y + 0.2F,
            GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0;
        }
    }
}
