/*
 * Drives one werewolf enemy. Start scales its HP and ATK from Game.level, Update handles death,
 * recovery from a hit, random drift and movement, and OnTriggerEnter applies the player's hits,
 * which lower HP and set BeHiting. While the werewolf stays inside a trigger tagged Chengbao,
 * OnTriggerStay stops it and lowers Player.HpDown every 0.5 s, setting Hiting and
 * CbBehit.CbifBehit. OnTriggerExit clears both flags. Hiting links the attack to Update: while it
 * is true, drift rolls and recovery from a hit are both held off.
 */
using UnityEngine;

public class NpcWereWolf : MonoBehaviour
{
    public int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    public GameObject WereWolf;
    private Animator ADWereWolf;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    /// <summary>
    /// Zouwei is the sideways speed in units per second, and ZouweiTimer counts toward its next
    /// roll.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;
    /// <summary>
    /// Forward speed along transform.up, twice the archer's. A hit and contact with Chengbao both
    /// set it to 0.
    /// </summary>
    float MoveSpeed = -0.8f;
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    int Gj;
    int Bj;
    /// <summary>
    /// OnTriggerStay spawns NpcHit1 at Hitdian on each attack.
    /// </summary>
    public GameObject NpcHit1;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;

    void Start()
    {
        Game.NpcName = "狼人";
        ADWereWolf = WereWolf.GetComponent<Animator>();
        // At level 3 this gives 30 + 8 * 9 = 102 HP and 5 + 18 = 23 ATK.
        HP = 30 + 8 * Game.level * Game.level;
        ATK = 5 + 6 * Game.level;
    }
    void Update()
    {
        // While dead, the werewolf plays Dead, stops, loses its collider and clears
        // CbBehit.CbifBehit. After 3 s it pays 2 diamonds and 688 * level gold and decrements
        // NPC.NPCdead. Because Destroy is deferred to the end of the frame, that payout happens
        // once.
        if (HP <= 0)
        {
            ADWereWolf.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3.0)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 2;
                Game.Gold += 688 * Game.level;
                Destroy(gameObject);
            }
        }
        // Recovery has no distance check here: it waits only on the timer and on Hiting.
        if (BeHiting && HP > 0)
        {
            // Walking resumes 0.5 s after the last hit, but only while not attacking. Hiting
            // stays true until the castle trigger is left.
            if (!Hiting && (Behittimer += Time.deltaTime) >= 0.5f)
            {
                BeHiting = false;
                MoveSpeed = -0.8f;
            }
            else
            {
                MoveSpeed = 0f;
            }
        }
        // Every 0.3 s, while alive and not attacking, picks a drift of 0, -0.9 or +0.9 units/s
        // with equal chance from the three int results.
        if ((ZouweiTimer += Time.deltaTime) >= 0.3 && !Hiting && HP > 0)
        {
            ZouweiRD = UnityEngine.Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -0.9f;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 0.9f;
            }
            ZouweiTimer = 0;
        }
        // Applied every frame. OnTriggerStay zeroes MoveSpeed and Zouwei while the werewolf
        // touches Chengbao, so it stands still there, and x stays clamped between bian1 and bian2.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3
(
            Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y,
            GetComponent<Rigidbody>().position.z
);
        Debug.Log("NPCHP" + HP);
    }
    /// <summary>
    /// Each tag rolls Gj for a hit against Player.HitRate and Bj for a crit against Player.Crit,
    /// both from 0 to 100 inclusive. A crit deals 1.5 times the damage, truncated: a JN1Attack of
    /// 20 crits for 30. The HP &gt; 0 checks ignore contacts after death.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    // HP can go below zero, and Update treats any value of zero or less as dead.
                    HP = HP - Player.PtAttack;
                    ADWereWolf.Play("BeHit");
                    // The template's TextMesh is set before cloning, so the spawned copy carries
                    // this colour and label.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.PtAttack * 1.5f));
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Every contact, whether hit or miss, starts or restarts the 0.5 s halt.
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
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN1Attack * 1.5f));
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0f;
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
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // A landed JN2 or JN3 hit also spawns that skill's effect prefab.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN2Attack * 1.5f));
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Any JN2 or JN3 contact, even a miss, moves the rigidbody 0.2 up on y.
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
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN3Attack * 1.5f));
                    ADWereWolf.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5f)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
    }
    /// <summary>
    /// Leaving Chengbao ends the attack state, so drift and recovery run again. HitCd is not reset,
    /// so the next stay may strike in less than 0.5 s.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }
    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs on each physics step, where Time.deltaTime returns the fixed step, so
        // HitCd counts physics time.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0f;
            Zouwei = 0f;
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 0.5f)
                {
                    ADWereWolf.Play("Hit");
                    Hiting = true;
                    // CbBehit.CbifBehit stays true until an exit or a death clears it.
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, kept between 1 and ATK. An ATK of 23 against
                    // a Def of 10 takes 13, and against a Def of 30 it still takes 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }

}
