/*
 * Runs a destructible target whose HP grows with the square of Game.level, takes damage from
 * player hit colliders, and removes itself in one of two ways. OnTriggerEnter lowers HP by the
 * Player attack value matching the collider's tag, with a 1.5x critical roll, and spawns a
 * floating number from HPxianshi. Update checks each frame: the shared Zhaohuan flag swaps this
 * object for a _Predator, while zero HP or NpcGiantLizard.Dead removes it with only the baozha
 * effect.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class Egg : MonoBehaviour {
    /// <summary>
    /// Static, so one assignment reaches every Egg at once, and any Egg's Start clears it again for
    /// all of them.
    /// </summary>
    public static bool Zhaohuan = false;
    public GameObject baozha;
    public GameObject _Predator;

    private int HP;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    private int Bj;

    // Use this for initialization
    void Start() {
        // Level 2 gives 10 + 7 * 2 * 2 = 38 HP.
        HP = 10 + 7 * Game.level * Game.level;
        Zhaohuan = false;
    }

    // Update is called once per frame
    void Update() {
        // The swap happens only while HP is above zero, so a depleted Egg is not replaced by a
        // _Predator.
        if (Zhaohuan == true && HP > 0) {
            Instantiate(baozha, transform.position, transform.rotation);
            Instantiate(_Predator, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        if (HP <= 0 || NpcGiantLizard.Dead) {
            Instantiate(baozha, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "HitPt" && HP > 0) {
            // Integer Range excludes the upper bound, so Bj is 0 to 100; Bj at or below
            // Player.Crit is a critical hit, so Crit 20 gives 21 chances in 101.
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit) {
                HP = HP - Player.PtAttack;
                // The color and text are written onto HPxianshi itself before Instantiate, so the
                // copy spawned here carries this hit's number.
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack).ToString();
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }

            if (Bj <= Player.Crit) {
                // The 1.5x value is truncated by the int cast, so PtAttack 15 deals 22.
                HP = HP - (int)(Player.PtAttack * 1.5);
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }
        //JN1
        if (other.gameObject.tag == "HitJN1" && HP > 0) {
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit) {
                HP = HP - (Player.JN1Attack);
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
        //JN2
        if (other.gameObject.tag == "HitJN2" && HP > 0) {
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit) {
                HP = HP - Player.JN2Attack;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN2Attack).ToString();
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                // Tags HitJN2 and HitJN3 also spawn JN2jz or JN3jz at this object, on normal and
                // critical hits alike.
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
        //JN3
        if (other.gameObject.tag == "HitJN3" && HP > 0) {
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
    }
}
