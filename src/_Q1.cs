/*
 * Runs a destructible object that works alongside _Q2, each reading the other's static HP, with
 * its own HP shared by every _Q1 instance and scaled by the square of Game.level. OnTriggerEnter
 * first rolls against Player.HitRate, then on a hit rolls a 1.5x critical against Player.Crit and
 * subtracts the Player attack value matching the collider's tag, showing the result or a miss
 * through HPxianshi. Update watches its own HP, _Q2.HP and NpcLordOfDeath.YC, and on leaving
 * writes NpcLordOfDeath's flags before spawning baozha and destroying itself.
 */
using UnityEngine;
using Random = System.Random;

public class _Q1 : MonoBehaviour {
    /// <summary>
    /// Static, so damage from any _Q1 instance lowers the same pool, and every _Q1's Start resets
    /// it.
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
        // Level 3 gives 10 + 3 * 3 * 3 = 37 HP, the same formula _Q2 uses.
        HP = 10 + 3 * Game.level * Game.level;
    }

    // Update is called once per frame
    private void Update() {
        // This orb is removed either when its own HP is gone or when the channel has timed out
        // (YC off while _Q2 still lives); both paths set FYZ to true, unlike _Q2, which sets it to
        // false on its own death.
        if (HP <= 0 || NpcLordOfDeath.YC == false && _Q2.HP > 0) {
            NpcLordOfDeath.FYZ = true;
            NpcLordOfDeath.YCover = true;
            NpcLordOfDeath.HaveQ = false;
            NpcLordOfDeath.YC = false;
            Instantiate(baozha, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        // Resets the same NpcLordOfDeath flags as the block above except FYZ, which is left to
        // _Q2's own death block.
        if (_Q2.HP <= 0 && HP > 0) {
            NpcLordOfDeath.YCover = true;
            NpcLordOfDeath.HaveQ = false;
            NpcLordOfDeath.YC = false;
            Instantiate(baozha, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "HitPt" && HP > 0) {
            // Gj is 0 to 100 because integer Range excludes 101; Gj <= Player.HitRate is a hit, so
            // HitRate 90 hits 91 times in 101, and Bj is rolled only on a hit.
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate) {
                Bj = UnityEngine.Random.Range(0, 101);
                // The two Bj checks are exact complements, so exactly one of them runs: normal
                // hits show red, critical hits orange.
                if (Bj > Player.Crit) {
                    HP = HP - Player.PtAttack;
                    // Color and text go onto HPxianshi before Instantiate, so the spawned copy
                    // shows this value.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit) {
                    // 1.5x is truncated by the int cast, so PtAttack 15 deals 22 and PtAttack 1
                    // deals 1.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }

            // A miss changes no HP and spawns no JN2jz or JN3jz, only the blue "Miss!!" text.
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
                    // On a hit, HitJN2 and HitJN3 also spawn JN2jz or JN3jz at this object.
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
