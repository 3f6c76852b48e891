/*
 * Moves an enemy whose HP and ATK scale with Game.level, pushing its Rigidbody along its own up
 * axis at a negative speed. It also drifts sideways at a randomly rerolled rate, clamped to x
 * between -2.45 and 2.45. While it overlaps a "Chengbao" trigger it stops and once per second
 * deals ATK minus Player.Def, at least 1, to the player. Player hits arrive through OnTriggerEnter
 * with hit and crit rolls and halt it briefly, and two skill tags also shift it 0.2 along y. At
 * zero HP it stops, then after three seconds decrements NPC.NPCdead, pays out and destroys itself.
 */
using UnityEngine;


public class NpcWildBear : MonoBehaviour {
    /// <summary>
    /// Set in Start and lowered in OnTriggerEnter. The death block does not return, so later Update
    /// blocks check HP &gt; 0 themselves.
    /// </summary>
    public int HP;
    int ATK;

    float HitCd;

    float BeHitCd;

    public GameObject WildBear;

    Animator ADWildBear;

    float Deadtimer;
    float Behittimer;

    bool Hiting = false;

    /// <summary>
    /// Speed along transform.up, so negative values move against the up axis. Starts at -0.6,
    /// becomes -0.8 after a hit reaction finishes, and is zeroed while touching Chengbao or dead.
    /// </summary>
    float MoveSpeed = -0.6f;

    bool BeHiting = false;

    int ZouweiRD;
    /// <summary>
    /// Sideways x speed, rerolled among 0, -0.4 and 0.4.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;

    /// <summary>
    /// x limits for the sideways drift, applied by Mathf.Clamp in Update.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;

    int Gj;
    int Bj;

    public GameObject NpcHit1;

    public GameObject Hitdian;

    public GameObject HPxianshi;

    public GameObject JN2jz;
    public GameObject JN3jz;

    // Use this for initialization
    void Start () {
        Game.NpcName = "野蛮巨熊";

        ADWildBear = WildBear.GetComponent<Animator>();

        // At level 3, HP = 40 + 10 * 9 = 130 and ATK = 5 + 24 = 29.
        HP = 40 + 10 * Game.level * Game.level;
        ATK = 5 + 8 * Game.level;
    }
	
	// Update is called once per frame
	void Update () {

        //死亡判定
        if (HP <= 0)
        {
            // Runs every frame while HP is 0 or less. Zeroing both speeds stops the Rigidbody
            // lines at the end of Update from moving the body.
            ADWildBear.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());

            // The decrement and rewards happen in the frame the object is destroyed, so once; at
            // level 2 Gold rises by 1776.
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 3;
                Game.Gold += 888 * Game.level;
                Destroy(gameObject);
            }
        }

        //受伤向后退
        if (BeHiting == true && HP > 0)
        {
            // The && short-circuits, so Behittimer only advances while not attacking. Until 0.3
            // seconds pass the bear stands still; afterwards it moves at -0.8, faster than its
            // starting -0.6.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 0.3)
            {
                BeHiting = false;
                MoveSpeed = -0.8f;
            }
            else
                MoveSpeed = 0f;
        }

        // ZouweiTimer is advanced before the other checks, so it keeps counting while attacking or
        // dead. Once those end with the timer past 0.3, the direction is rerolled at once.
        if (((ZouweiTimer) += Time.deltaTime) >= 0.3f && Hiting == false && HP > 0) 
        {
            // The integer upper bound is exclusive, so ZouweiRD is 0, 1 or 2 and exactly one
            // branch sets Zouwei.
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if(ZouweiRD == 0)
            {
                Zouwei = 0f;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -0.4f;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 0.4f;
            }

            ZouweiTimer = 0f;
        }

        // Velocity is overwritten every frame, so only MoveSpeed drives motion along transform.up.
        // x is moved directly by Zouwei * deltaTime and clamped, e.g. at x 2.44 with Zouwei 0.4
        // the bear stops at 2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);

        Debug.Log("NPCHP" + HP);

    }

    //碰撞触发
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // Gj from 0 to 100 hits when Gj <= Player.HitRate, and Bj <= Player.Crit deals 1.5
            // times the damage, truncated. BeHit plays at once on a successful hit.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADWildBear.Play("BeHit");
                    // Color and text are written onto HPxianshi before Instantiate so the spawned
                    // number carries them: red for normal, orange for crit, blue for a miss.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                else if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5));
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            // Set even on a miss. It zeroes Behittimer and halts movement for the next 0.3 seconds
            // of non-attacking time.
            BeHiting = true;
            Behittimer = 0;
        }

        // Same roll as HitPt, using Player.JN1Attack.
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN1Attack;
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                else if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5));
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

        // Same roll using Player.JN2Attack, spawning JN2jz only on a successful hit.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                else if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5));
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

            // Applied on hit or miss: the body shifts 0.2 along world y before the halt starts.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + .2f, GetComponent<Rigidbody>().position.z);

            BeHiting = true;
            Behittimer = 0;
        }

        // Same as HitJN2 but with Player.JN3Attack and JN3jz, including the 0.2 shift.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                else if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADWildBear.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5));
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

            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + .2f, GetComponent<Rigidbody>().position.z);

            BeHiting = true;
            Behittimer = 0;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Leaving Chengbao clears the attack flag, which lets the hit reaction in Update finish
        // and the sideways reroll resume. MoveSpeed stays 0 until a later hit reaction sets it.
        if(other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            // Called on every physics step while overlapping, so both speeds stay 0 for as long as
            // the contact lasts.
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                // HitCd only grows while overlapping and is never cleared on exit, so a partly
                // charged cooldown carries over to the next contact.
                if ((HitCd += Time.deltaTime) >= 1)
                {
                    ADWildBear.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;

                    // Damage is ATK minus Player.Def, clamped to at least 1: ATK 29 deals 19
                    // against Def 10 and 1 against Def 40.
                    Player.HpDown = Player.HpDown - (Mathf.Clamp(ATK - Player.Def, 1, ATK));
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
