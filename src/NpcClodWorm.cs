/*
 * Drives one enemy that moves along its negative local up axis with a random sideways drift, takes
 * damage from player attack triggers, and strikes back while touching a "Chengbao" object. Start
 * scales HP and ATK by Game.level. Update runs the death countdown, stagger recovery and drift,
 * then writes the Rigidbody every frame. OnTriggerEnter resolves hits by collider tag and sets
 * BeHiting, which Update clears after a delay. OnTriggerStay sets Hiting, which pauses stagger
 * recovery and drift until OnTriggerExit clears it.
 */
using UnityEngine;

public class NpcClodWorm : MonoBehaviour {
    /// <summary>
    /// Every damage path, movement step and attack checks HP &gt; 0, so at zero or below the enemy
    /// ignores all input.
    /// </summary>
    public int HP;
    int ATK;
    /// <summary>
    /// Accumulates only during contact and is reset only after an attack lands, so partial time
    /// carries over to the next contact.
    /// </summary>
    float HitCd;
    float BeHitCd;
    public GameObject ClodWorm;
    Animator ADClodWorm;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    /// <summary>
    /// Set by every tagged hit, including a miss; while it is true, Update holds MoveSpeed at zero.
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
    /// Its TextMesh is edited in place and then cloned, so each damage or miss popup copies the
    /// text and color set just before it.
    /// </summary>
    public GameObject HPxianshi;
    /// <summary>
    /// Negative, so with the velocity set in Update the worm travels toward its negative up
    /// direction; bian1 and bian2 bound x.
    /// </summary>
    float MoveSpeed = -0.5f;
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    public GameObject JN2jz;
    public GameObject JN3jz;

    // Use this for initialization
    void Start() {
        Game.NpcName = "土蠕虫 ";
        ADClodWorm = ClodWorm.GetComponent<Animator>();
        // Health grows with the square of the level: at level 3 it is 20 + 6 * 3 * 3 = 74, and ATK
        // is 5 + 3 * 3 = 14.
        HP = 20 + 6 * Game.level * Game.level; //怪物血量
        ATK = 5 + 3 * Game.level;
    }

    // Update is called once per frame
    void Update() {
        // Runs every frame while dead, so the animation, the movement stop and the
        // CbBehit.CbifBehit reset are reapplied until the object is removed.
        if (HP <= 0) {
            ADClodWorm.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            // Removing the collider stops further trigger callbacks, so no hits or attacks
            // register during the death animation.
            Destroy(this.gameObject.GetComponent<Collider>());
            // After 3 seconds the kill is counted against NPC.NPCdead and rewards are granted;
            // gold scales with level, so level 3 gives 488 * 3 = 1464.
            if ((Deadtimer += Time.deltaTime) >= 3) {
                NPC.NPCdead -= 1;
                Game.Diamonds += 2;
                Game.Gold += 488 * Game.level;
                Destroy(this.gameObject);
            }
        }

        if (BeHiting == true && HP > 0) {
            // Short-circuit evaluation means Behittimer only grows while Hiting is false, so an
            // attacking worm stays stopped; after 1 second free of attacks, speed returns to -0.5.
            if (Hiting == false && (Behittimer += Time.deltaTime) >= 1) //怪物被击速度
            {
                BeHiting = false;
                MoveSpeed = -0.5f;
            } else {
                MoveSpeed = 0;
            }
        }

        // ZouweiTimer always accumulates, but a new drift is chosen only after 0.2 seconds and
        // only when not attacking; Random.Range(0, 3) yields 0, 1 or 2, mapped to stop, left or
        // right.
        if ((ZouweiTimer += Time.deltaTime) >= 0.2f && Hiting == false && HP > 0) {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0) {
                Zouwei = 0;
            }
            if (ZouweiRD == 1) {
                Zouwei = -0.6f;
            }
            if (ZouweiRD == 2) {
                Zouwei = 0.6f;
            }
            ZouweiTimer = 0;
        }

        // Velocity is reassigned from MoveSpeed every frame, so physics impulses do not persist
        // between frames.
        this.GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Drift moves the position directly, with x clamped: x 2.44 plus 0.6 * 0.02 gives 2.452,
        // which is clamped to 2.45.
        this.GetComponent<Rigidbody>().position = new Vector3
        (
           Mathf.Clamp(this.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
           this.GetComponent<Rigidbody>().position.y,
           this.GetComponent<Rigidbody>().position.z
        );

        Debug.Log("NPCHP" + HP);
    }

    void OnTriggerEnter(Collider other) {
        // Each tag below follows the same steps: a hit roll, a crit roll, a damage popup, then
        // stagger.
        if (other.gameObject.tag == "HitPt" && HP > 0) {
            Gj = Random.Range(0, 101);
            // Integer Random.Range excludes its upper bound, so Gj runs from 0 to 100; with
            // HitRate 80, 81 of 101 values hit.
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.PtAttack;

                    ADClodWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.PtAttack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {
                    // Crit damage is 1.5 times the attack, truncated: a PtAttack of 15 deals 22.
                    HP -= (int)(Player.PtAttack * 1.5);

                    ADClodWorm.Play("BeHit");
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

            // Stagger starts even on a miss and restarts the 1 second recovery window.
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0) {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.JN1Attack;

                    ADClodWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN1Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN1Attack * 1.5);

                    ADClodWorm.Play("BeHit");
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
        // Besides dealing damage, this tag and HitJN3 spawn their effect object only on a hit, and
        // they push the worm 0.2 units up in world y whether it was hit or missed.
        if (other.gameObject.tag == "HitJN2" && HP > 0) {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP -= Player.JN2Attack;

                    ADClodWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN2Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN2Attack * 1.5);

                    ADClodWorm.Play("BeHit");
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

                    ADClodWorm.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.JN3Attack.ToString());
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP -= (int)(Player.JN3Attack * 1.5);

                    ADClodWorm.Play("BeHit");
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
        if (other.gameObject.tag == "Chengbao") {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    void OnTriggerStay(Collider other) {
        // While in contact, forward and sideways motion are zeroed on each physics step.
        if (other.gameObject.tag == "Chengbao" && HP > 0) {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0) {
                if ((HitCd += Time.deltaTime) >= 0.7f) //怪物攻击速度
                {
                    ADClodWorm.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Player.Def, clamped to the range 1 to ATK; with ATK 14
                    // and Def 20, 1 is subtracted from Player.HpDown.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
