/*
 * Runs the counterpart to _Q1: a destructible object whose static HP, shared by every _Q2
 * instance, starts at 10 + 3 * level squared and is reduced by player hits exactly as in _Q1. Each
 * hit rolls against Player.HitRate, then rolls a 1.5x critical against Player.Crit, and shows a
 * floating HPxianshi number or a miss text. Update removes the object when its own HP runs out,
 * when _Q1.HP is gone, or when NpcLordOfDeath.YC is off. Every removal path clears YC and HaveQ
 * and sets YCover before spawning baozha.
 */
using UnityEngine;
using Random = System.Random;

public class _Q2 : MonoBehaviour {
    /// <summary>
    /// Static, shared with every _Q2 instance and read by _Q1's Update, so a Start on any _Q2
    /// refills it for all.
    /// </summary>
    public static int HP;
    private int Gj;
    private int Bj;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject baozha;
    // Use this for initialization
    private void Start() {
        // Level 1 gives 10 + 3 * 1 * 1 = 13 HP.
        HP = 10 + 3 * Game.level * Game.level;
    }

    // Update is called once per frame
    private void Update() {
        // With HP at or below zero the partner block below cannot also run this frame, so FYZ
        // false is the only FYZ write this object makes.
        if (HP <= 0) {
            NpcLordOfDeath.FYZ = false;
            NpcLordOfDeath.YCover = true;
            NpcLordOfDeath.HaveQ = false;
            // Clearing YC ends the channel; the _Q1 orbs, seeing this HP gone, leave through their
            // partner check, which keeps FYZ off.
            NpcLordOfDeath.YC = false;
            Instantiate(baozha, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        // Partner dead or YC off, while this orb still lives; its own death is the block above.
        if ((_Q1.HP <= 0 || NpcLordOfDeath.YC == false) && HP > 0) {
            NpcLordOfDeath.YCover = true;
            NpcLordOfDeath.HaveQ = false;
            NpcLordOfDeath.YC = false;
            Instantiate(baozha, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "HitPt" && HP > 0) {
            // These are the same rolls as in _Q1: Gj and Bj each take 0 to 100; Gj <=
            // Player.HitRate hits, and on a hit Bj <= Player.Crit makes it critical, so even Crit
            // 0 still crits on a roll of 0.
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = UnityEngine.Random.Range(0, 101);
                // Exactly one of the two Bj branches runs per hit, since Bj is not rolled again
                // between them.
                if (Bj > Player.Crit) {
                    HP = HP - Player.PtAttack;
                    // Red marks a normal hit, orange (1, 0.5, 0) a critical one.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit) {
                    // PtAttack 9 gives (int)13.5 = 13 on a critical hit.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            // A miss leaves HP unchanged and shows "Miss!!" in blue instead of a number.
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        //JN1
        if (other.gameObject.tag == "HitJN1" && HP > 0) {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN1Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN1Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit) {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        //JN2
        if (other.gameObject.tag == "HitJN2" && HP > 0) {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN2Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN2Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // JN2jz and JN3jz spawn only on a hit, normal or critical.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }

                if (Bj <= Player.Crit) {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }

            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        //JN3
        if (other.gameObject.tag == "HitJN3" && HP > 0) {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN3Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN3Attack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }

                if (Bj <= Player.Crit) {
                    // JN3Attack 20 yields 30 on a critical hit, since 20 * 1.5 is exact.
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }

            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }
    }
}
