/*
 * Drives an elite flying enemy that moves against its transform.up, sidesteps at random inside a
 * fixed x band, and stops to spawn a fire object once its y is no more than 3 above the player's.
 * Update runs a per-frame state machine over the shared flags Hiting and BeHiting and several
 * timers. It checks death first, then hit-stun recovery, sidestep choice, attack start, attack end
 * and cooldown drift, and last writes velocity and clamped x to the Rigidbody. OnTriggerEnter
 * applies player hits by tag, rolling hit and crit against static Player values and setting
 * BeHiting so that Update pauses movement.
 */
using UnityEngine;

public class NpcFlameDragon : MonoBehaviour {

    public int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    public GameObject FlameDragon;
    Animator ADFlameDragon;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;

    int Gj;
    int Bj;

    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject player;
    public GameObject fire;
    float fireTimer;

    /// <summary>
    /// Negative, so the velocity set in Update points opposite transform.up; -0.5 is also the value
    /// restored after stun and after the attack cooldown.
    /// </summary>
    private float MoveSpeed = -0.5f;

    /// <summary>
    /// bian1 and bian2 are the lower and upper x limits for the clamp at the end of Update.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;

    public static bool fireON = false;
    // Use this for initialization
    void Start ()
    {
        Game.NpcName = "[精英] 火焰龙";
        ADFlameDragon = FlameDragon.GetComponent<Animator>();
        // Both stats scale with Game.level, HP quadratically; at level 2, HP = 40 + 18*2*2 = 112
        // and ATK = 8 + 5*2 = 18.
        HP = 40 + 18 * Game.level * Game.level;
        ATK = 8 + 5 * Game.level;
    }
	
	// Update is called once per frame
	void Update () {
        // This branch runs every frame while HP <= 0. The collider is removed so no further
        // triggers arrive, and Deadtimer counts to 3 seconds before rewards are paid and the
        // object is destroyed.
        if (HP <= 0)
        {
            ADFlameDragon.Play("Dead");
            CbBehit.CbifBehit = false;
            NPCfasheLoop.Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0f;
            Zouwei = 0f;
            Destroy(gameObject.GetComponent<Collider>());
            if ((Deadtimer += Time.deltaTime) >= 3.0f)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 10;
                // Gold scales with level; at level 3 the reward is 1388*3 = 4164.
                Game.Gold += 1388 * Game.level;
                Destroy(gameObject);
            }
        }
        // Freezes movement for 0.3 s after the latest trigger, since OnTriggerEnter resets
        // Behittimer on every hit or miss; later steps in this same Update can still overwrite
        // MoveSpeed.
        if (BeHiting && HP > 0)
        {
            if (!Hiting)
            {
                if ((Behittimer += Time.deltaTime) >= 0.3f)
                {
                    BeHiting = false;
                    MoveSpeed = -0.5f;
                }
                else MoveSpeed = 0f;
            }
            else MoveSpeed = 0f;
        }

        // Every 0.3 s while not attacking, picks Zouwei from {0, -1, 1}; the int overload of
        // Random.Range excludes 3, so each value has equal chance.
        if ((ZouweiTimer += Time.deltaTime) >= 0.3f && !Hiting && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0) Zouwei = 0f;
            if (ZouweiRD == 1) Zouwei = -1f;
            if (ZouweiRD == 2) Zouwei = 1f;
            ZouweiTimer = 0f;
        }

        Debug.Log("NPCHP" + HP);

        // Starts an attack only when the y gap condition holds and HitCd has reached 3 s. Setting
        // Hiting makes this fire once per attack cycle, and ATK is published on NPCfasheLoop
        // before the fire object is spawned at Hitdian's pose.
        if ((gameObject.transform.position.y - player.transform.position.y <= 3f) && HP > 0 && !Hiting)
        {
            if (HitCd >= 3f)
            {
                ADFlameDragon.Play("Hit");
                Hiting = true;
                NPCfasheLoop.ATK = ATK;
                Instantiate(fire, Hitdian.transform.position, Hitdian.transform.rotation);
            }
        }
        // During an attack the dragon holds still for 3 s of fireTimer. It then clears Hiting and
        // zeroes HitCd to restart the cooldown.
        if (Hiting && HP > 0)
        {
            MoveSpeed = 0f;
            Zouwei = 0f;
            if ((fireTimer += Time.deltaTime) >= 3f)
            {
                Hiting = false;
                fireTimer = 0f;
                HitCd = 0f;
            }
        }
        if (!Hiting)
        {
            // HitCd grows only outside attacks. While it is under 3, MoveTowards returns y +
            // deltaTime, since deltaTime is below the 3-unit target distance, so the body rises at
            // 1 unit per second for 3 s after each attack.
            if ((HitCd += Time.deltaTime) < 3f && HP > 0)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x,
                                      Mathf.MoveTowards(gameObject.transform.position.y, gameObject.transform.position.y + 3f, Time.deltaTime),
                                       gameObject.transform.position.z);
            }
        }
        if (!Hiting)
        {
            // Once the cooldown ends, descent resumes at -0.5; this runs after the stun block, so
            // it takes precedence in the same frame.
            if (HitCd >= 3f && HP > 0)
            {
                MoveSpeed = -0.5f;
            }
        }
        // Velocity is overwritten every frame, so physics forces do not accumulate on this body.
        gameObject.GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;

        // Applies Zouwei as x units per second, clamped to the band; for example, x = 2.44 with
        // Zouwei = 1 and deltaTime = 0.02 gives 2.46, clamped to 2.45.
        gameObject.GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(gameObject.GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), gameObject.GetComponent<Rigidbody>().position.y, gameObject.GetComponent<Rigidbody>().position.z);
    }

    /// <summary>
    /// Each of the four tags follows one pattern. Gj in 0..100 hits when Gj &lt;= Player.HitRate,
    /// so a HitRate of 100 always hits, and Bj &lt;= Player.Crit makes the hit a crit. The HP &gt;
    /// 0 checks stop a dead dragon from taking damage.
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
                    ADFlameDragon.Play("BeHit");
                    // The TextMesh on HPxianshi is set before Instantiate, so the clone carries
                    // the current color and text.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // Crit damage truncates toward zero: PtAttack 15 gives (int)22.5 = 22.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    ADFlameDragon.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            // A miss still shows text and still sets BeHiting below, so misses also pause
            // movement.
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
                    ADFlameDragon.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    ADFlameDragon.Play("BeHit");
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
        // HitJN2 adds a JN2jz spawn on hits and a y shift on every trigger, hit or miss.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    ADFlameDragon.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADFlameDragon.Play("BeHit");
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
            // Moves the Rigidbody +0.2 on world y whether or not the roll hit.
            gameObject.GetComponent<Rigidbody>().position = new Vector3(gameObject.GetComponent<Rigidbody>().position.x, gameObject.GetComponent<Rigidbody>().position.y + 0.2f, gameObject.GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0f;
        }
        // HitJN3 mirrors HitJN2, with JN3Attack and JN3jz.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    ADFlameDragon.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADFlameDragon.Play("BeHit");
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
}
