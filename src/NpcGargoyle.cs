/*
 * Drives a basic enemy that moves against its transform.up at 1.2, sidesteps at random inside a
 * fixed x band, and fights only while overlapping a collider tagged "Chengbao". Update handles
 * death, stun recovery and sidestep choice, then writes velocity and clamped x to the Rigidbody.
 * OnTriggerStay halts the enemy and lowers Player.HpDown on a 0.5 s timer, setting Hiting and
 * CbBehit.CbifBehit. OnTriggerExit clears both flags, and OnTriggerEnter rolls player hits by tag
 * and sets BeHiting.
 */
using UnityEngine;

public class NpcGargoyle : MonoBehaviour {

    public int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    public GameObject Gargoyle;
    Animator ADGargoyle;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;

    int Gj;
    int Bj;

    public GameObject NpcHit1;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    /// <summary>
    /// Negative, so velocity points opposite transform.up; only the stun recovery in Update sets it
    /// back to -1.2 after it has been zeroed.
    /// </summary>
    private float MoveSpeed = -1.2f;

    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    // Use this for initialization
    void Start ()
    {
        Game.NpcName = "石像鬼";
        ADGargoyle = Gargoyle.GetComponent<Animator>();
        // At level 3, HP = 20 + 7*3*3 = 83 and ATK = 5 + 4*3 = 17.
        HP = 20 + 7 * Game.level * Game.level;
        ATK = 5 + 4 * Game.level;
    }
	
	// Update is called once per frame
	void Update () {
		// Runs every frame while HP <= 0. It clears CbBehit.CbifBehit, which OnTriggerStay sets
		// while striking, removes the collider so no more triggers arrive, and after 3 s pays 2
		// diamonds plus 888*level gold.
		if(HP <= 0)
        {
            ADGargoyle.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0f;
            Zouwei = 0f;
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3.0f)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 2;
                Game.Gold += 888 * Game.level;
                Destroy(gameObject);
            }
        }
        // Freezes for 0.5 s after the last trigger, then restores speed. While Hiting is true,
        // which lasts from the first strike until OnTriggerExit, MoveSpeed stays 0.
        if (BeHiting && HP > 0)
        {
            if (!Hiting)
            {
                if ((Behittimer += Time.deltaTime) >= 0.5f)
                {
                    BeHiting = false;
                    MoveSpeed = -1.2f;
                }
                else MoveSpeed = 0f;
            }
            else MoveSpeed = 0f;
        }

        // Every 0.2 s while not attacking, picks Zouwei from {0, -1.2, 1.2}, each equally likely
        // because the upper bound 3 is excluded.
        if ((ZouweiTimer += Time.deltaTime) >= 0.2f && !Hiting && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0) Zouwei = 0f;
            if (ZouweiRD == 1) Zouwei = -1.2f;
            if (ZouweiRD == 2) Zouwei = 1.2f;
            ZouweiTimer = 0f;
        }
        // Overwrites velocity every frame from MoveSpeed.
        gameObject.GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;

        // Adds Zouwei*deltaTime to x and clamps it to [-2.45, 2.45].
        gameObject.GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(gameObject.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), gameObject.GetComponent<Rigidbody>().position.y, gameObject.GetComponent<Rigidbody>().position.z);

        Debug.Log("NPCHP" + HP);
    }

    /// <summary>
    /// Uses the same roll as the other enemy: a hit when Gj (0..100) &lt;= Player.HitRate, a crit
    /// when Bj &lt;= Player.Crit, crit damage truncated from 1.5x, and BeHiting set on hit or miss
    /// alike.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.PtAttack;
                    ADGargoyle.Play("BeHit");
                    // Setting the TextMesh before Instantiate gives the spawned clone this color
                    // and text.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADGargoyle.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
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
            BeHiting = true;
            Behittimer = 0f;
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
                    ADGargoyle.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADGargoyle.Play("BeHit");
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
            Behittimer = 0f;
        }
        // Skill hits also spawn JN2jz, and every trigger of this tag shifts the body +0.2 on world
        // y, even on a miss.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADGargoyle.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADGargoyle.Play("BeHit");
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
            gameObject.GetComponent<Rigidbody>().position = new Vector3(gameObject.GetComponent<Rigidbody>().position.x, gameObject.GetComponent<Rigidbody>().position.y + 0.2f, gameObject.GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }
        // Same as HitJN2, with JN3Attack and JN3jz.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADGargoyle.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADGargoyle.Play("BeHit");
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
            gameObject.GetComponent<Rigidbody>().position = new Vector3(gameObject.GetComponent<Rigidbody>().position.x, gameObject.GetComponent<Rigidbody>().position.y + 0.2f, gameObject.GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }
    }

    /// <summary>
    /// Leaving the "Chengbao" overlap ends the attack state and clears the shared flag, with no HP
    /// check, so it also runs after death.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    /// <summary>
    /// Called each physics step while overlapping, so Time.deltaTime here is the fixed step.
    /// Movement and sidestep are zeroed on each call. HitCd is not reset on exit, so a new contact
    /// can strike sooner than 0.5 s.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0f;
            Zouwei = 0f;
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 0.5f)
                {
                    ADGargoyle.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, kept within [1, ATK]: ATK 17 with Def 5
                    // deals 12, and with Def 20 deals 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0f;
                    Debug.Log(Player.HpDown);
                    // Spawns NpcHit1 at Hitdian's pose each strike, after HitCd is reset for the
                    // next 0.5 s interval.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
