/*
 * Drives one undead archer enemy. Start scales its HP and ATK from Game.level. Update runs, every
 * frame, death, recovery from a hit, random sideways drift, forward walking and ranged attacks,
 * and OnTriggerEnter applies the player's hits. The methods share state through fields:
 * OnTriggerEnter lowers HP and sets BeHiting, Update reads BeHiting to halt and later resume
 * walking, and an HP of zero or less moves Update into its death branch. Once the archer is within
 * 4 units above the player it stops and spawns a fire projectile every 1.5 s. The rewards and
 * NPC.NPCdead change only when the corpse is removed.
 */
using UnityEngine;

public class NpcUndeadArcher : MonoBehaviour
{
    public int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    public GameObject UndeadArcher;
    private Animator ADUndeadArcher;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    /// <summary>
    /// Zouwei is the sideways speed in units per second, rolled again by Update, and ZouweiTimer
    /// counts toward the next roll.
    /// </summary>
    float Zouwei;
    float ZouweiTimer;
    /// <summary>
    /// Forward speed along transform.up. It is negative, so the archer moves against its local up
    /// axis. A hit and the attack range both set it to 0, and the recovery branch puts back -0.4.
    /// </summary>
    float MoveSpeed = -0.4f;
    /// <summary>
    /// bian1 and bian2 bound the rigidbody's x position after each drift step.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    /// <summary>
    /// Gj and Bj hold the latest hit roll and crit roll, each from 0 to 100 inclusive.
    /// </summary>
    int Gj;
    int Bj;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject player;
    public GameObject fire;
    void Start()
    {
        // Publishes this enemy's name string through the static Game.NpcName.
        Game.NpcName = "亡灵射手";
        ADUndeadArcher = UndeadArcher.GetComponent<Animator>();
        // Health grows with the square of the level and ATK grows linearly: at level 2 this gives
        // 40 + 10 * 4 = 80 HP and 8 + 20 = 28 ATK.
        HP = 40 + 10 * Game.level * Game.level;
        ATK = 8 + 10 * Game.level;
    }
    void Update()
    {
        // Runs every frame while dead. The corpse plays Dead, stops moving and loses its collider,
        // so no more triggers register on it.
        if (HP <= 0)
        {
            ADUndeadArcher.Play("Dead");
            // CbBehit.CbifBehit is shared static state, and a death clears it here.
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            // Deadtimer grows only while HP is zero or less, so the rewards arrive about 3 s after
            // death. Destroy takes effect at the end of the frame, so this block runs once. Gold
            // scales with level: at level 3 it is 777 * 3 = 2331.
            if ((Deadtimer += Time.deltaTime) >= 3.0)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 3;
                Game.Gold += 777 * Game.level;
                Destroy(gameObject);
            }
        }
        // OnTriggerEnter sets BeHiting on every tagged contact, whether it hit or missed.
        if (BeHiting && HP > 0)
        {
            // Walking resumes only when 0.3 s have passed since the last hit, the archer is
            // not shooting, and it is at least 4 units above the player. Otherwise it stays
            // halted.
            if (!Hiting && (Behittimer += Time.deltaTime) >= 0.3f && (gameObject.transform.position.y - player.transform.position.y >= 4))
            {
                BeHiting = false;
                MoveSpeed = -0.4f;
            }
            else
            {
                MoveSpeed = 0f;
            }
        }
        // Every 0.2 s, while alive and not attacking, picks a drift of 0, -1 or +1 units/s with
        // equal chance, because Random.Range with int bounds excludes 3. The timer keeps counting
        // during an attack, so a new roll happens on the first eligible frame after it.
        if ((ZouweiTimer += Time.deltaTime) >= 0.2 && !Hiting && HP > 0)
        {
            ZouweiRD = UnityEngine.Random.Range(0, 3);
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
        // Velocity is set before the range check below, so a MoveSpeed change made later in this
        // frame applies in the next frame. The x step is clamped: from 2.44, with drift +1 and a
        // 0.02 s frame, the result 2.46 becomes 2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3
(
            Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y,
            GetComponent<Rigidbody>().position.z
);
        Debug.Log("NPCHP" + HP);
        // At 4 units above the player or closer, the archer halts. HitCd counts only while the
        // archer is in range and is not reset when it leaves, so a later return can fire sooner
        // than 1.5 s.
        if (gameObject.transform.position.y - player.transform.position.y <= 4 && HP > 0)
        {
            MoveSpeed = 0f;
            if (HP > 0)
            {
                if ((HitCd += Time.deltaTime) >= 1.5f)
                {
                    Zouwei = 0f;
                    ADUndeadArcher.Play("Hit");
                    Hiting = true;
                    // NPCfashe.ATK is static. It is set to this archer's ATK just before the
                    // projectile is spawned at Hitdian, so with several archers it holds the value
                    // of whichever fired last.
                    NPCfashe.ATK = ATK;
                    Instantiate(fire, Hitdian.transform.position, Hitdian.transform.rotation);
                    HitCd = 0;
                }
            }
            Hiting = false;
        }
    }

    /// <summary>
    /// All four tags follow one pattern, each with its own Player attack value. Roll Gj from 0 to
    /// 100 and hit when Gj &lt;= Player.HitRate, then roll Bj and crit when Bj &lt;= Player.Crit.
    /// With a HitRate of 90, 91 of the 101 possible rolls hit. The HP &gt; 0 checks keep a corpse
    /// from taking hits.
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
                    // HP may drop below zero, and Update treats any value of zero or less as dead.
                    HP = HP - Player.PtAttack;
                    ADUndeadArcher.Play("BeHit");
                    // The HPxianshi template is recoloured and relabelled before it is cloned, so
                    // the spawned text shows this hit: red for a normal hit, orange for a crit and
                    // blue-cyan for a miss.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    // Crit damage is 1.5 times the attack, truncated to int: a PtAttack of 15
                    // gives 22.
                    HP = (HP - (int)(Player.PtAttack * 1.5f));
                    ADUndeadArcher.Play("BeHit");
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
            // Whether the attack hit or missed, the contact starts the halt that Update reads and
            // restarts its timer.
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
                    ADUndeadArcher.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN1Attack * 1.5f));
                    ADUndeadArcher.Play("BeHit");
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
                    ADUndeadArcher.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // A landed JN2 or JN3 hit also spawns that skill's effect prefab at the
                    // archer.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN2Attack * 1.5f));
                    ADUndeadArcher.Play("BeHit");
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
            // Any JN2 contact, even a miss, moves the archer 0.2 up on y. That can lift it back
            // beyond the 4-unit range, and then the recovery branch can resume walking once 0.3 s
            // have passed.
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
                    ADUndeadArcher.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = (HP - (int)(Player.JN3Attack * 1.5f));
                    ADUndeadArcher.Play("BeHit");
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
            // Applies the same 0.2 y push as JN2, on hit or miss.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
    }

}
