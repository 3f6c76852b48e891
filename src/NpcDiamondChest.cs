/*
 * Runs a timed loot chest that players break for diamonds. It never attacks, and every player
 * attack lands, with only a crit roll. Update handles the 30-second lifetime, the opening and
 * payout after it breaks, and the short stagger flag that OnTriggerEnter sets on each hit. If its
 * health is still above zero when the lifetime ends, the chest is removed without payout and an
 * explosion effect is spawned.
 */
using System;
using UnityEngine;

public class NpcDiamondChest : MonoBehaviour
{
    /// <summary>
    /// Health set in Start to 500 + 40*level², e.g. 660 at level 2; only OnTriggerEnter lowers it.
    /// </summary>
    int HP;
    /// <summary>
    /// Seconds since spawn; the chest expires at 30 if not yet broken.
    /// </summary>
    float Lifetimer;
    public GameObject DiamondChest;
    Animator ADDiamondChest;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int Bj;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject Baozha;
    void Start()
    {
        Game.NpcName = "宝箱";
        ADDiamondChest = DiamondChest.GetComponent<Animator>();
        HP = 500 + 40 * Game.level * Game.level;
    }

    void Update()
    {
        // The HP > 0 check stops a broken chest from also expiring, so only one branch decrements
        // NPC.NPCdead. Destroy takes effect at the end of the frame, so the next Instantiate can
        // still read this object's transform.
        if ((Lifetimer += Time.deltaTime) >= 30f && HP > 0)
        {
            NPC.NPCdead -= 1;
            Destroy(gameObject);
            Instantiate(Baozha, transform.position, transform.rotation);
        }

        // Once broken, the chest plays its open animation and loses its collider so no more hits
        // register. After three seconds it pays 50 + 20*level diamonds, e.g. 90 at level 2.
        if (HP <= 0)
        {
            ADDiamondChest.Play("ON");
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds = Game.Diamonds + 50 + 20 * Game.level;
                Destroy(gameObject);
            }
        }

        // Clears the stagger flag half a second after the latest hit; each new hit resets
        // Behittimer to zero.
        if (BeHiting && HP > 0 && !Hiting)
        {
            if ((Behittimer += Time.deltaTime) >= 0.5f)
            {
                BeHiting = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // There is no hit roll here. The 0 to 100 inclusive roll only decides the crit, which
            // happens when it is at most Player.Crit; a crit deals 1.5 times the attack,
            // truncated, so 25 becomes 37.
            Bj = UnityEngine.Random.Range(0, 101);
            //伤害减少
            if (Bj > Player.Crit)
            {
                HP = HP - Player.PtAttack;
                ADDiamondChest.Play("BeHit");
                // The shared text prefab is recoloured before each copy: red for normal damage,
                // orange for crits.
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            //暴击伤害
            if (Bj <= Player.Crit)
            {
                HP = HP - (int)(Player.PtAttack * 1.5);
                ADDiamondChest.Play("BeHit");
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Every hit tag sets the stagger flag and restarts its timer.
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            //伤害减少
            if (Bj > Player.Crit)
            {
                HP = HP - Player.JN1Attack;
                ADDiamondChest.Play("BeHit");
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            //暴击伤害
            if (Bj <= Player.Crit)
            {
                HP = HP - (int)(Player.JN1Attack * 1.5);
                ADDiamondChest.Play("BeHit");
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            //伤害减少
            if (Bj > Player.Crit)
            {
                HP = HP - Player.JN2Attack;
                ADDiamondChest.Play("BeHit");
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
                ADDiamondChest.Play("BeHit");
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                //受击特效
                Instantiate(JN2jz, transform.position, transform.rotation);
            }
            BeHiting = true;
            Behittimer = 0;
        }
        // Skill 3 matches skill 2 except that the JN3jz effect is spawned on both outcomes.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            //伤害减少
            if (Bj > Player.Crit)
            {
                HP = HP - Player.JN3Attack;
                ADDiamondChest.Play("BeHit");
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
                ADDiamondChest.Play("BeHit");
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                //受击特效
                Instantiate(JN3jz, transform.position, transform.rotation);
            }
            BeHiting = true;
            Behittimer = 0;
        }
    }
}
