/*
 * Runs a boss enemy that repeats a timed attack cycle, takes damage from the player's tagged hit
 * colliders, and pays rewards a few seconds after its HP reaches zero. Start scales HP and ATK by
 * Game.level. Update then drives the death countdown, the stagger flag and a chain of timers:
 * Hit1Cd opens an attack and Hit2Cd times a 12-second wind-up. When the shared DarkDragonPower is
 * 3 or more, Hit3Cd, Hit4Cd and Hit5Cd run a damaging roar phase. OnTriggerEnter rolls hit and
 * crit against Player stats, and the Hiting flag keeps hit reactions from replacing attack
 * animations.
 */
using UnityEngine;

public class NpcDarkDragon : MonoBehaviour
{
    public int HP;
    int ATK;
    float Hit1Cd;
    float Hit2Cd;
    float Hit3Cd;
    float Hit4Cd;
    float Hit5Cd;
    float BeHitCd;

    public GameObject DarkDragon;
    Animator ADDarkDragon;

    float Deadtimer;
    /// <summary>
    /// Static, so one flag is shared by every instance; Start clears it and the death branch sets
    /// it.
    /// </summary>
    public static bool Dead;
    float Behittimer;
    bool Hiting;
    bool BeHiting;

    /// <summary>
    /// Static and shared across instances; Update reads it to choose between the roar phase and a
    /// plain attack end, and resets it to 0 whenever an attack ends.
    /// </summary>
    static public int DarkDragonPower=0;
    int Gj;
    int Bj;
    // Start is called before the first frame update
    void Start()
    {
        Game.NpcName = "[神] 深渊巨龙";
        Dead = false;
        ADDarkDragon = DarkDragon.GetComponent<Animator>();
        // At level 2, HP is 1000 + 150*2*2 = 1600 and ATK is 35 + 45*2 = 125.
        HP = 1000+150*Game.level * Game.level ;
        ATK = 35 +45*Game.level;
    }

    // Update is called once per frame
    void Update()
    {
        if (HP <= 0)
        {
            // This branch runs every frame after death until the timer fires; removing the
            // collider stops OnTriggerEnter from registering further hits.
            ADDarkDragon.Play("Dead");
            CbBehit.CbifBehit = false;
            Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(gameObject.GetComponent<Collider>());
            
            // After 4 seconds the counter drop and rewards happen once, then the object is
            // destroyed; at level 3 the gold is 8888*3 = 26664.
            if ((Deadtimer+=Time.deltaTime) >= 4)
            {
                NPC.NPCdead--;
                Game.Diamonds += 1000;
                Game.Gold += 8888* Game.level;
                Destroy(gameObject);
                
            }
        }
        // BeHiting clears 0.5 s after it was set, but the timer only advances while not attacking,
        // so a stagger that starts mid-attack lasts until the attack ends plus 0.5 s.
        if (BeHiting == true && HP > 0)
        {
            if (Hiting == false)
            {
                if ((Behittimer+=Time.deltaTime) >= 0.5f)
                {
                    Behittimer = 0;
                    BeHiting = false;
                }
            }

        }
        //攻击
        if (HP > 0)
        {
            // Hit1Cd counts 7 seconds of idle time. Firing parks it at -99999 so it cannot fire
            // again until an attack end sets it back to 0, and zeroes Hit2Cd to start the
            // 12-second count.
            if ((Hit1Cd += Time.deltaTime) >= 7 && Hiting==false)
            {
                Hiting = true;
                ADDarkDragon.Play("Hit1");
                // The effect is spawned at the prefab's own stored position and rotation, not at
                // the dragon.
                Instantiate(DarkDragonTSGJ, DarkDragonTSGJ.transform.position, DarkDragonTSGJ.transform.rotation);
                Hit1Cd = -99999;
                Hit2Cd =0;
            }
        }
        if (DarkDragonPower >= 3)//生气技能
        {
            // With power at 3 or more, reaching 12 s turns the wind-up into a roar. The roar
            // replays Hit2 each frame, raises the castle-hit and camera-shake flags, and lasts
            // until Hit3Cd reaches 5.
            if ((Hit2Cd += Time.deltaTime) >= 12 && HP > 0 && Hiting==true)
            {
                ADDarkDragon.Play("Hit2");
                CbBehit.CbifBehit = true;
                ShakeCamera.Zhendong = true;
                // Hit5Cd limits effect spawns to one per 0.5 s; Hit3Cd also advances at the end
                // check below, so effects spawn only while Hit3Cd is under 1.5.
                if ((Hit5Cd += Time.deltaTime) >= 0.5)
                {
                    if ((Hit3Cd += Time.deltaTime) < 1.5f)
                    {
                        Instantiate(bf, Hitdian.transform.position, Hitdian.transform.rotation);
                        Instantiate(NPCpaoxiao, Hitdian.transform.position, Hitdian.transform.rotation);
                        Hit5Cd = 0;
                    }
                }
                if ((Hit4Cd += Time.deltaTime) >= 1)
                {
                    // Once per second the player loses a tenth of HpMax plus ATK minus Def clamped
                    // to at least 1; with HpMax 500, ATK 125 and Def 100 that is 50 + 25 = 75 per
                    // tick.
                    Player.HpDown -= Player.HpMax / 10 + Mathf.Clamp(ATK - Player.Def, 1, ATK);
                    Hit4Cd = 0;
                }
                if ((Hit3Cd += Time.deltaTime) >= 5)
                {
                    // Ending the roar restarts the idle cycle: Hit1Cd begins the 7 s cooldown
                    // again, Hit2Cd is parked and power drops to 0. Hit4Cd and Hit5Cd are not
                    // reset and carry into the next roar.
                    Hiting = false;
                    CbBehit.CbifBehit = false;
                    ShakeCamera.Zhendong = false;
                    Hit1Cd = 0;
                    Hit2Cd =-99999;
                    Hit3Cd = 0;
                    DarkDragonPower = 0;
                }               
            }
            
        }
        // Below 3 power the attack ends after 12 s with the same resets and no damage phase.
        if (DarkDragonPower < 3)
        {
            if ((Hit2Cd += Time.deltaTime) >= 12 && HP > 0 && Hiting == true)
            {
                Hiting = false;
                CbBehit.CbifBehit = false;
                ShakeCamera.Zhendong = false;
                Hit1Cd = 0;
                Hit2Cd = -99999;
                Hit3Cd = 0;
                DarkDragonPower = 0;
            }
        }
        if (!Hiting&&HP>0)
        {
            ADDarkDragon.Play("Zl");
        }

        Debug.Log("NPCHP" + HP);
    }
    public GameObject NpcHit1;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject Powerjihe;
    public GameObject DarkDragonTSGJ;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject bf;
    public GameObject NPCpaoxiao;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // Gj is an integer from 0 to 100, and a hit lands when it is at most HitRate, so
            // HitRate 90 hits on 91 of 101 values; Bj works the same way against Crit.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    // The colour and text are written to the HPxianshi prefab itself before
                    // cloning, so each spawned popup copies the values set just before it.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The stagger animation is skipped during an attack so it cannot replace Hit1
                    // or Hit2.
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
                }
                if (Bj <= Player.Crit)
                {
                    // Crits deal 1.5x damage truncated to int, so PtAttack 45 gives (int)67.5 =
                    // 67.
                    HP = HP - (int)(Player.PtAttack * 1.5f);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5f);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Misses also set BeHiting; unlike the skill branches, this branch leaves Behittimer
            // where it is.
            BeHiting = true;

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
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5f);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5f);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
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
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN2Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The JN2 and JN3 branches also spawn their own effect, JN2jz or JN3jz, at the
                    // dragon on a hit.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5f);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5f);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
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
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.JN3Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5f);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5f);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                    if (Hiting == false)
                    {
                        ADDarkDragon.Play("BeHit1");
                    }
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
    }
}
