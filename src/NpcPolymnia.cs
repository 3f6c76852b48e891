/*
 * Drives a stationary boss enemy that takes damage from the player's normal and skill triggers and
 * attacks on a fixed timer. OnTriggerEnter rolls hit and crit against Player stats, lowers HP and
 * spawns floating damage text. It then arms BeHiting, and Update turns that into a delayed BeHit
 * animation. Update also runs the death countdown with its rewards and, every 4 s, spawns attack
 * objects at one of the Hitdian points. The static Hiting flag is shared by every instance of this
 * class.
 */
using UnityEngine;

public class NpcPolymnia : MonoBehaviour {
    /// <summary>
    /// Static, so an attack by any instance changes it for all. It is set true on each attack, and
    /// while it is true Update does not play the delayed BeHit animation.
    /// </summary>
    public static bool Hiting = false;
    public int HP;
    private int ATK;
    private float HitCd;
    private float BeHitCd;
    public GameObject Polymnia;
    private Animator ADPolymnia;
    private float Deadtimer;
    private float Behittimer;
    private bool BeHiting;
    private int Gj;
    private int Bj;
    public GameObject HPxianshi ;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject SBstart ;
    public GameObject zhen ;
    public GameObject[] Hitdian ;
    /// <summary>
    /// Picked from 0..2 on each attack, so Hitdian needs at least three entries.
    /// </summary>
    private int Hitslot ;
    // Use this for initialization
    void Start () {
        Game.NpcName = "[英雄] 圣歌女神";
        ADPolymnia = Polymnia.GetComponent<Animator>();
        // HP grows with the square of the level: level 2 gives 55 + 60*4 = 295. ATK is never
        // assigned in this class and there is no contact attack.
        HP = 55 + 60 * Game.level * Game.level;
    }
    

	// Update is called once per frame
	void Update () {
        // Same death flow as the other boss. The collider is removed at once so no more triggers
        // arrive. After 3 s the kill counter and rewards are updated and the object is destroyed.
        if (HP <= 0)
        {
            ADPolymnia.Play("Dead");
            CbBehit.CbifBehit = false;
            print("NPC.NPCdead" + NPC.NPCdead);
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3f)
            {
                NPC.NPCdead--;
                Game.Diamonds += 100;
                Game.Gold += 3888 * Game.level;
                Destroy(gameObject);
            }
        }
        // The BeHit animation starts 0.3 s after the last trigger, not on impact. Every trigger
        // resets Behittimer, so hits arriving faster than that keep postponing it.
        if (BeHiting && HP > 0&& Hiting == false)
        {
            
                if ((Behittimer += Time.deltaTime) >= 0.3f  )
                {
                ADPolymnia.Play("BeHit");
                BeHiting = false;
                }
            }
    // HitCd starts at 0, so the first attack comes 4 s after spawning and then every 4 s while
    // alive. SBstart appears at the chosen Hitdian point. zhen is spawned at its own prefab
    // transform, not relative to this NPC.
    if ((HitCd += Time.deltaTime) >= 4f && HP > 0)
        {
            Hitslot = Random.Range(0, 3);
            ADPolymnia.Play("Hit");
            Instantiate(SBstart, Hitdian[Hitslot].transform.position, Hitdian[Hitslot].transform.rotation);
            Instantiate(zhen, zhen.transform.position, zhen.transform.rotation);
            HitCd = 0;
            Hiting = true;
        }

        print("NPCHP" + HP);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP>0)
        {
            // Gj and Bj range 0..100 inclusive. A hit needs Gj <= HitRate, and a crit needs Bj <=
            // Crit and deals 1.5 times the attack, truncated, so 25 becomes 37. Each skill tag
            // below repeats this pattern with its own attack value.
            Gj = Random.Range(0, 100 + 1);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 100 + 1);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    // Colour and text are written to HPxianshi before it is instantiated, so the
                    // copy shows them. Red marks a normal hit, orange a crit and cyan a miss.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.PtAttack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

            }
            // A miss only shows text; unlike the other boss, there is no dodge movement.
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = Random.Range(0, 100 + 1);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 100 + 1);
                if (Bj > Player.Crit)
                {
                    // Skill 1 has the same roll as a normal attack but uses Player.JN1Attack and
                    // spawns no extra effect.
                    HP = HP - Player.JN1Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN1Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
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
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 100 + 1);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 100 + 1);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN2Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // Skill 2 and skill 3 hits also spawn JN2jz or JN3jz at the NPC on both normal
                    // and crit hits, but never on a miss.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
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

            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 100 + 1);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 100 + 1);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN3Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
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

            // Every tagged trigger, hit or miss, arms the delayed BeHit animation and restarts its
            // 0.3 s wait.
            BeHiting = true;
            Behittimer = 0;
        }
    }
}
