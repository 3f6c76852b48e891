/*
 * Runs one ground enemy that walks along its negative up axis with random sideways drift, takes
 * player hits through trigger colliders, and attacks any "Chengbao"-tagged collider it stays
 * inside. Update handles movement and death. OnTriggerEnter rolls hit and crit for each player
 * attack tag and sets the stagger flag BeHiting, which Update counts down. OnTriggerStay and
 * OnTriggerExit set and clear Hiting and the shared CbBehit.CbifBehit flag. While Hiting is true,
 * drift re-rolls and stagger recovery both stop. Death removes the collider, waits three seconds,
 * pays out rewards and destroys the object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class NpcDiLong : MonoBehaviour
{   
    /// <summary>
    /// Remaining health, set from the level in Start and lowered only by OnTriggerEnter; once it is
    /// zero or below, Update runs the death sequence.
    /// </summary>
    public int HP;
    /// <summary>
    /// Damage per castle strike before the player's defence is subtracted in OnTriggerStay.
    /// </summary>
    int ATK;
    /// <summary>
    /// Seconds spent inside the Chengbao trigger; a strike fires each time it reaches 0.5 and it is
    /// then reset. OnTriggerExit does not clear it, so re-entering can strike sooner than 0.5 s.
    /// </summary>
    float HitCd;
    float BeHitCd;
    public GameObject DiLong;
    Animator ADDiLong;
    /// <summary>
    /// Counts seconds after HP reaches zero; at 3 the death sequence ends.
    /// </summary>
    float Deadtimer;
    /// <summary>
    /// Seconds since the last player hit; every hit resets it to zero, so repeated hits lengthen
    /// the stagger.
    /// </summary>
    float Behittimer;
    /// <summary>
    /// True from the first strike on the castle until its trigger is left; while set, drift
    /// re-rolls and stagger recovery stop.
    /// </summary>
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    /// <summary>
    /// Sideways speed in x per second: one of -0.5, 0 or 0.5, and forced to 0 on death and while
    /// attacking.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;
    int Gj;
    int Bj;
    /// <summary>
    /// Speed along transform.up; it is negative, so the enemy advances against its up axis. It is
    /// zero while staggered, attacking or dead.
    /// </summary>
    float MoveSpeed = -0.8f;
    /// <summary>
    /// Lower and upper x bounds that the drift is clamped to in Update.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// Text prefab for floating damage numbers; its TextMesh colour and text are set first, so each
    /// Instantiate copies the values set just before it.
    /// </summary>
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    void Start()
    {
        Game.NpcName = "地龙";
        ADDiLong = DiLong.GetComponent<Animator>();
        // Health grows with the square of the level and attack grows linearly: at level 2, HP = 30
        // + 10*4 = 70 and ATK = 10 + 14 = 24.
        HP = 30 + 10 * Game.level * Game.level;
        ATK = 10 + 7 * Game.level;
    }

    void Update()
    {
        // This branch runs every frame once HP is zero or below. Removing the collider stops
        // further trigger callbacks, and the three-second wait lets the Dead animation play before
        // rewards are paid and the object is destroyed.
        if (HP <= 0)
        {
            ADDiLong.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 3;
                // Gold scales with the level, e.g. 2664 at level 3.
                Game.Gold += 888 * Game.level;
                Destroy(gameObject);
            }
        }

        if (BeHiting && HP > 0)
        {
            // The && short-circuits, so while Hiting is true the timer does not advance and the
            // enemy stays halted. Otherwise, walking resumes at the default speed one second after
            // the latest hit.
            if (!Hiting && (Behittimer += Time.deltaTime) >= 1)
            {
                BeHiting = false;
                MoveSpeed = -0.8f;
            }
            else
            {
                MoveSpeed = 0f;
            }
        }

        // Every 0.2 s, while alive and not attacking, a new drift is chosen. Random.Range with int
        // arguments excludes its upper bound, so 0, 1 and 2 are equally likely.
        if ((ZouweiTimer += Time.deltaTime) >= 0.2f && !Hiting && HP > 0)
        {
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
            ZouweiTimer = 0f;
        }

        // Forward motion comes from velocity, while sideways motion moves the position directly
        // with x clamped to the bounds. For example, at x = 2.44 a +0.5 drift over a 0.05 s frame
        // gives 2.465, which is clamped to 2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3
        (
            Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y,
            GetComponent<Rigidbody>().position.z
        );
        Debug.Log("NPCHP" + HP);
    }

    private void OnTriggerEnter(Collider other)
    {
        // All four attack tags follow one pattern. A roll of 0 to 100 inclusive hits when it is at
        // most Player.HitRate (HitRate 80 gives 81 of 101 outcomes); a second roll then crits when
        // it is at most Player.Crit.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    // Crits deal 1.5 times the attack, truncated: an attack of 15 deals (int)22.5
                    // = 22. Text colour marks the outcome: red for normal, orange for crit, light
                    // blue for miss.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADDiLong.Play("BeHit");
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
            // Hits and misses alike restart the stagger that Update counts down.
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN1Attack;
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADDiLong.Play("BeHit");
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
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }

            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Skill tags 2 and 3 also lift the body 0.2 units in y on contact, whether or not the
            // attack landed.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADDiLong.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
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

    /// <summary>
    /// Leaving the castle trigger ends the attack state and clears the shared castle-hit flag.
    /// MoveSpeed is left at zero here; only the stagger recovery in Update sets it back to -0.8.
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
    /// Runs every physics step while overlapping the castle: it halts the enemy and, every 0.5 s of
    /// contact, plays the attack, flags the castle as hit and lowers Player.HpDown.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0f;
            Zouwei = 0;
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 0.5)
                {
                    ADDiLong.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is attack minus player defence, kept between 1 and ATK: ATK 24 with
                    // Def 30 gives -6, which is raised to 1, while Def 10 gives 14.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
