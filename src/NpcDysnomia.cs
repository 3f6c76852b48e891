/*
 * Runs a hero boss whose health, death flag, attack state, charge time and spinner speed are
 * static fields, so other classes can read or change them and all instances share them. Update
 * cycles through five seconds idle, a charge that spawns a Fire effect and plays Load, and a
 * strike that passes ATK to DysnomiaFireball. It also spins the GQ object and handles death.
 * OnTriggerEnter uses the usual hit and crit rolls but applies a fifth of the damage, and sets a
 * stagger flag that Update turns into a delayed BeHit animation.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class NpcDysnomia : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share this value; Start sets it to 70 + 45*level², e.g. 250 at
    /// level 2.
    /// </summary>
    public static int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    public GameObject Dysnomia;
    Animator ADDysnomia;
    float Deadtimer;
    /// <summary>
    /// Set false in Start and true on death; while true it blocks charging, striking and the
    /// stagger animation.
    /// </summary>
    public static bool Dead;
    float Behittimer;
    /// <summary>
    /// True from a strike until the next charge begins; while true, the stagger animation is
    /// suppressed.
    /// </summary>
    public static bool Hiting;
    bool BeHiting;
    int Gj;
    int Bj;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    /// <summary>
    /// True during the charge, from the Fire spawn until the strike.
    /// </summary>
    bool Load;
    float Loadtimer;
    public GameObject Hitdian;
    public GameObject Fire;
    /// <summary>
    /// Seconds of charge before a strike. It is reset to 10 after each strike, so a change made
    /// from outside lasts for only one charge.
    /// </summary>
    public static float Hittimer = 10f;
    public GameObject GQ;
    /// <summary>
    /// Spin speed of GQ in degrees per second, clamped to 50–300 every frame before use.
    /// </summary>
    public static float XZspeed = 80;
    void Start()
    {
        Game.NpcName = "[英雄] 剑魔";
        Dead = false;
        ADDysnomia = Dysnomia.GetComponent<Animator>();
        HP = 70 + 45 * Game.level * Game.level;
        // Attack grows linearly, 50 + 150*level, e.g. 350 at level 2; it is handed to
        // DysnomiaFireball only when a strike fires.
        ATK = 50 + 150 * Game.level;
    }

    void Update()
    {
        // After three seconds, death pays 100 diamonds and 3888 gold per level; removing the
        // collider stops further hits meanwhile.
        if (HP <= 0)
        {
            ADDysnomia.Play("Dead");
            CbBehit.CbifBehit = false;
            Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 100;
                Game.Gold += 3888 * Game.level;
                Destroy(gameObject);
            }
        }

        // The stagger animation plays once 0.3 s have passed since the latest hit, but only while
        // alive, not charging and not striking.
        if (BeHiting && HP > 0 && !Dead && !Hiting)
        {
            if ((Behittimer += Time.deltaTime) >= 0.3f && !Load)
            {
                ADDysnomia.Play("BeHit");
                BeHiting = false;
            }
        }

        if (!Load)
        {
            // After 5 s idle the charge starts. Loadtimer is parked at -99999 so it cannot reach 5
            // again until the strike resets it to 0, and HitCd restarts the charge clock.
            if ((Loadtimer += Time.deltaTime) >= 5 && HP > 0 && !Dead)
            {
                Load = true;
                Hiting = false;
                Instantiate(Fire, Hitdian.transform.position, Hitdian.transform.rotation);
                Loadtimer = -99999f;
                HitCd = 0f;
            }
        }
        if (Load && !Hiting && HP > 0 && !Dead)
        {

            ADDysnomia.Play("Load");

        }
        if (Load && HP > 0)
        {

            // When HitCd reaches Hittimer (10 s by default) the strike fires: ATK goes to
            // DysnomiaFireball, the idle timer restarts and Hittimer returns to 10. A full cycle
            // therefore lasts 5 s idle plus the charge time.
            if ((HitCd += Time.deltaTime) >= Hittimer && !Dead)
            {
                ADDysnomia.Play("Hit");
                DysnomiaFireball.ATK = ATK;
                Hiting = true;
                Load = false;
                Loadtimer = 0f;
                Hittimer = 10;
            }
        }
        // Clamping here overrides any out-of-range value written elsewhere. GQ spins about the
        // world z axis at XZspeed degrees per second, e.g. 80 gives 4 degrees over a 0.05 s frame.
        XZspeed = Mathf.Clamp(XZspeed, 50, 300);
        GQ.transform.Rotate(0f, 0f, Time.deltaTime * XZspeed, Space.World);
        Debug.Log("NPCHP" + HP);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // The rolls match the other enemies: 0 to 100 inclusive, a hit when at most
            // Player.HitRate, and a crit when a second roll is at most Player.Crit.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    // Damage is cut to a fifth by integer division, so an attack of 23 deals 4. A
                    // crit deals (int)(23*1.5) = 34, then 34/5 = 6, which matches the number
                    // shown.
                    HP = HP - Player.PtAttack / 5;

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack / 5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5) / 5;

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5 / 5);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Hits and misses both restart the 0.3 s stagger countdown; no animation plays here,
            // because Update plays BeHit.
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
                    HP = HP - Player.JN1Attack / 5;

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack / 5;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5 / 5);

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5 / 5);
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
        // Skill tags 2 and 3 add their own effect prefab on each landed hit, and unlike the ground
        // enemy, the boss is not moved.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                //伤害减少
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack / 5;

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack / 5;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5 / 5);

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5 / 5);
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
                    HP = HP - Player.JN3Attack / 5;

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack / 5;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    //受击特效
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                //暴击伤害
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5 / 5);

                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5 / 5);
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
            BeHiting = true;
            Behittimer = 0;
        }
    }
}
