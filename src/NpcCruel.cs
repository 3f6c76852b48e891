/*
 * Controls one enemy that moves along its negative local up axis, drifts sideways at random, and
 * takes damage when it enters player attack triggers. It also attacks while it overlaps a
 * "Chengbao" object. Start sets HP and ATK from Game.level. Update handles death, stagger recovery
 * and drift, and pushes the result into the Rigidbody. OnTriggerEnter applies hit and crit rolls
 * per tag and raises BeHiting. OnTriggerStay raises Hiting, which blocks stagger recovery and
 * drift until OnTriggerExit lowers it.
 */
using UnityEngine;

public class NpcCruel : MonoBehaviour {
    /// <summary>
    /// HP &gt; 0 gates every damage branch, the attack and the movement changes, so a dead enemy
    /// reacts to nothing.
    /// </summary>
    public int HP;
    int ATK;
    /// <summary>
    /// Grows only during contact and is cleared only when an attack fires, so leftover time counts
    /// toward the next contact.
    /// </summary>
    float HitCd;
    float BeHitCd;
    public GameObject Cruel;
    Animator ADCruel;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    /// <summary>
    /// Raised by every tagged trigger, whether it hit or missed; while raised, Update keeps
    /// MoveSpeed at zero.
    /// </summary>
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;
    int Gj;
    int Bj;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// Its TextMesh is changed before each clone, so every popup carries the text and color written
    /// just before it was instantiated.
    /// </summary>
    public GameObject HPxianshi;
    /// <summary>
    /// Twice the other worm's forward speed; the sign makes it travel toward negative up, and bian1
    /// and bian2 limit x.
    /// </summary>
    float MoveSpeed = -1f;
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    public GameObject JN2jz;
    public GameObject JN3jz;

    // Use this for initialization
    void Start() {
        Game.NpcName = "残杀者";
        ADCruel = Cruel.GetComponent<Animator>();
        // Health scales with the level squared: at level 3 it is 32 + 9 * 9 = 113, and ATK is 5 +
        // 3 * 3 = 14.
        HP = 32 + 9 * Game.level * Game.level; //怪物血量
        ATK = 5 + 3 * Game.level;
    }

    // Update is called once per frame
    void Update() {
        // This branch repeats every frame while HP is at or below zero, reapplying the Dead
        // animation and the stop until the object is destroyed.
        if (HP <= 0) {
            ADCruel.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            // Without a collider no more trigger events arrive, so the corpse cannot be hit and
            // cannot attack.
            Destroy(this.gameObject.GetComponent<Collider>());
            // After 3 seconds the kill counter drops and rewards are paid; gold is 798 per level,
            // so level 3 pays 2394.
            if ((Deadtimer += Time.deltaTime) >= 3) {
                NPC.NPCdead -= 1;
                Game.Diamonds += 2;
                Game.Gold += 798 * Game.level;
                Destroy(this.gameObject);
            }
        }

        if (BeHiting == true && HP > 0) {
            // The timer only advances while Hiting is false, so recovery waits for the attack to
            // end; after 0.3 seconds forward speed returns to -1.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 0.3f) //怪物被击速度
            {
                BeHiting = false;
                MoveSpeed = -1f;
            } else {
                MoveSpeed = 0;
            }
        }

        // A new drift of 0, -0.4 or 0.4 is drawn every 0.3 seconds while not attacking; the timer
        // keeps growing during an attack, so a draw follows as soon as the attack ends.
        if ((ZouweiTimer += Time.deltaTime) >= 0.3f && Hiting == false && HP > 0) {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0) {
                Zouwei = 0;
            }
            if (ZouweiRD == 1) {
                Zouwei = -0.4f;
            }
            if (ZouweiRD == 2) {
                Zouwei = 0.4f;
            }
            ZouweiTimer = 0;
        }

        // Reassigning velocity every frame discards any leftover physics velocity.
        this.GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Drift moves x directly with a clamp: -2.44 minus 0.4 * 0.05 gives -2.46, which is
        // clamped to -2.45.
        this.GetComponent<Rigidbody>().position = new Vector3
        (
           Mathf.Clamp(this.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
           this.GetComponent<Rigidbody>().position.y,
           this.GetComponent<Rigidbody>().position.z
        );

        Debug.Log("NPCHP" + HP);
    }

    void OnTriggerEnter(Collider other) {
        // Each tag below checks hit, then crit, shows a popup, and starts stagger.
        if (other.gameObject.tag == "HitPt" && HP > 0) {
            Gj = Random.Range(0, 101);
            // Gj falls in 0 to 100 inclusive; with HitRate 90, 91 of the 101 values hit.
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.PtAttack;

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.PtAttack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {
                    // A crit deals the attack times 1.5, truncated: a PtAttack of 9 deals 13.
                    HP -= (int)(Player.PtAttack * 1.5);

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);

            }
            // A miss also staggers, restarting the 0.3 second window.
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0) {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.JN1Attack;

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN1Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN1Attack * 1.5);

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);

            }
            BeHiting = true;
            Behittimer = 0;
        }
        // HitJN2 and HitJN3 also spawn their effect objects on a hit and shift the enemy 0.2 units
        // along world y, even on a miss.
        if (other.gameObject.tag == "HitJN2" && HP > 0) {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.JN2Attack;

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN2Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN2Attack * 1.5);

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);

            }

            this.GetComponent<Rigidbody>().position = new Vector3
            (
                this.GetComponent<Rigidbody>().position.x,
                this.GetComponent<Rigidbody>().position.y + 0.2f,
                this.GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0;
        }

        if (other.gameObject.tag == "HitJN3" && HP > 0) {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.JN3Attack;

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN3Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN3Attack * 1.5);

                    ADCruel.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);

            }

            this.GetComponent<Rigidbody>().position = new Vector3
            (
                this.GetComponent<Rigidbody>().position.x,
                this.GetComponent<Rigidbody>().position.y + 0.2f,
                this.GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0;
        }
    }

    void OnTriggerExit(Collider other) {
        // Ending contact clears the attack state, so Update can resume recovery and drift.
        if (other.gameObject.tag == "Chengbao") {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    void OnTriggerStay(Collider other) {
        // Contact freezes both forward motion and drift on each physics step.
        if (other.gameObject.tag == "Chengbao" && HP > 0) {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0) {
                // One strike per 0.7 seconds of accumulated contact time.
                if ((HitCd += Time.deltaTime) >= 0.7f) //怪物攻击速度
                {
                    ADCruel.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // A strike always costs at least 1: with ATK 14 and Def 10, 4 is subtracted
                    // from Player.HpDown; with Def 30, 1 is.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
