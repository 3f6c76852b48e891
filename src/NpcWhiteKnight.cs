/*
 * Runs a boss whose HP and ATK scale with Game.level, driven by bool flags that Update advances.
 * It alternates between a five-second idle wait and one of two randomly chosen attacks. Mode 1
 * spawns up to six GJ objects at the GJdian points and holds Hit1 for ten seconds. Mode 2 walks
 * down to y -1.7, damages the player every half second until it has taken ten hits, then climbs
 * back to y 2.5. OnTriggerEnter applies player hits with hit and crit rolls, but during a slam
 * each hit deals 1. At zero HP it sets Player.Pass, pays out after three seconds and destroys
 * itself.
 */
using UnityEngine;

public class NpcWhiteKnight : MonoBehaviour
{
    /// <summary>
    /// Set in Start from Game.level and lowered only by OnTriggerEnter. The death block does not
    /// return, so every later Update block checks HP &gt; 0 itself.
    /// </summary>
    public int HP;
    int ATK;

    float HitCd;

    float BeHitCd;

    public GameObject WhiteKnight;

    Animator ADWhiteKnight;

    float Deadtimer;
    float Behittimer;

    /// <summary>
    /// True from the start of mode 2 until the knight is back at y 2.5. Together with Hiting1 it
    /// holds back the delayed BeHit reaction while an attack runs.
    /// </summary>
    bool Hiting2 = false;
    /// <summary>
    /// Static, so one value is shared by every instance and can be read from other classes. Start
    /// clears it because a static field keeps its value after the object that set it is destroyed.
    /// </summary>
    public static bool Hiting1 = false;

    bool BeHiting = false;

    int Gj;
    int Bj;

    public GameObject HPxianshi;

    public GameObject JN2jz;
    public GameObject JN3jz;

    /// <summary>
    /// 0 means no attack selected, 1 the GJ attack and 2 the slam. It is rolled when the idle wait
    /// ends and cleared to 0 while rising after a slam.
    /// </summary>
    int Mode;

    bool Fireing = false;

    public GameObject[] GJdian;
    /// <summary>
    /// Each flag blocks its GJ object from being spawned again while true. This class sets them but
    /// never clears them, and being static they are shared by all instances.
    /// </summary>
    public static bool GJ1;
    public static bool GJ2;
    public static bool GJ3;
    public static bool GJ4;
    public static bool GJ5;
    public static bool GJ6;

    public GameObject GJ_1;
    public GameObject GJ_2;
    public GameObject GJ_3;
    public GameObject GJ_4;
    public GameObject GJ_5;
    public GameObject GJ_6;

    float GJtimer;

    /// <summary>
    /// True while standing at the bottom slamming. It blocks both attack blocks and turns every
    /// player hit into a fixed 1 damage.
    /// </summary>
    bool Zhaning;

    /// <summary>
    /// Hits left before a slam ends. Reset to 10 during the idle wait and decremented only by hits
    /// taken while Zhaning.
    /// </summary>
    int LZBehit;

    float ZhanCD;

    public GameObject ZJtx;
    public GameObject Zhandian;

    /// <summary>
    /// Starts true so the knight opens with the five-second idle wait before its first attack.
    /// </summary>
    bool ZKing = true;

    /// <summary>
    /// Set once LZBehit runs out and cleared at the next idle wait. It lets the rise block run
    /// after Zhaning has been cleared.
    /// </summary>
    bool Back;

    float ZKtimer;

    // Use this for initialization
    void Start()
    {
        Game.NpcName = "[神] 白骑士";
        Hiting1 = false;

        ADWhiteKnight = WhiteKnight.GetComponent<Animator>();

        // Health grows with the square of the level and attack linearly: at level 3, HP = 15000 +
        // 200 * 9 = 16800 and ATK = 50 + 135 = 185.
        HP = 15000 + 200 * Game.level * Game.level;
        ATK = 50 + 45 * Game.level;
    }

    // Update is called once per frame
    void Update()
    {

        //死亡判定
        if (HP <= 0)
        {
            // Runs every frame while HP is 0 or less, repeating these calls until Deadtimer passes
            // three seconds.
            ADWhiteKnight.Play("Dead");
            CbBehit.CbifBehit = false;
            ShakeCamera.Zhendong = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(gameObject.GetComponent<Collider>());

            Player.Pass = true;

            // The reward is added in the frame the object is destroyed, so it is paid once; at
            // level 2 Gold rises by 7776.
            if ((Deadtimer += Time.deltaTime) >= 3)
            {
                Game.Diamonds += 2000;
                Game.Gold += 3888 * Game.level;
                Destroy(gameObject);
            }
        }

        // Behittimer is zeroed on every trigger hit and only advances while neither attack flag is
        // set. The BeHit reaction therefore plays 0.3 seconds after the last hit, once no attack
        // is running.
        if (BeHiting && HP > 0 && !Hiting1 && !Hiting2)
        {
            if ((Behittimer += Time.deltaTime) >= 0.3)
            {
                ADWhiteKnight.Play("BeHit");
                BeHiting = false;
            }
        }

        //模式1剑气
        if (Fireing == false && Zhaning == false && ZKing == false && HP > 0 && Mode == 1)
        {
            Hiting1 = true;
            ADWhiteKnight.Play("Hit1");

            //最开始召唤
            if (GJ1 == false)
            {
                // Spawn point GJdian[i] pairs with prefab GJ_(i+1), so GJdian needs at least six
                // entries.
                Instantiate(GJ_1, GJdian[0].transform.position, GJdian[0].transform.rotation);
                GJ1 = true;
            }
            if (GJ2 == false)
            {
                Instantiate(GJ_2, GJdian[1].transform.position, GJdian[1].transform.rotation);
                GJ2 = true;
            }
            if (GJ3 == false)
            {
                Instantiate(GJ_3, GJdian[2].transform.position, GJdian[2].transform.rotation);
                GJ3 = true;
            }
            if (GJ4 == false)
            {
                Instantiate(GJ_4, GJdian[3].transform.position, GJdian[3].transform.rotation);
                GJ4 = true;
            }
            if (GJ5 == false)
            {
                Instantiate(GJ_5, GJdian[4].transform.position, GJdian[4].transform.rotation);
                GJ5 = true;
            }
            if (GJ6 == false)
            {
                Instantiate(GJ_6, GJdian[5].transform.position, GJdian[5].transform.rotation);
                GJ6 = true;
            }
            // Hands this boss's level-scaled ATK to GJfashe on every frame of the attack.
            GJfashe.ATK = ATK;

            // After ten seconds the attack returns to the idle wait. Mode is left at 1, but ZKing
            // being true keeps this block from running again.
            if ((GJtimer += Time.deltaTime) >= 10 && HP > 0)
            {
                GJtimer = 0;
                ZKing = true;
                Hiting1 = false;
                Fireing = false;
                Zhaning = false;
                ADWhiteKnight.Play("BeHit");
            }
        }

        //模式2砸击
        if (Fireing == false && Zhaning == false && HP > 0 && Mode == 2)
        {
            Hiting2 = true;
            //移动
            ADWhiteKnight.Play("Walk");
            // Mathf.MoveTowards lands exactly on -1.7 once the remaining distance fits in one step
            // of 5 units per second, so the exact equality test below can become true.
            transform.position = new Vector3(transform.position.x, Mathf.MoveTowards(transform.position.y, -1.7f, Time.deltaTime * 5), transform.position.z);
        }
        // Once Zhaning is set, the descent block above stops running, so this block alone keeps
        // the slam going while LZBehit stays positive.
        if (transform.position.y == -1.7f && HP > 0 && Hiting2 && LZBehit > 0)
        {
            Zhaning = true;
            ADWhiteKnight.Play("Hit2");

            // ZhanCD only advances while slamming, so the first impact lands half a second after
            // reaching the bottom. Each impact takes a fortieth of Player.HpMax plus ATK, e.g. 100
            // + 185 = 285 with HpMax 4000 at level 3.
            if ((ZhanCD += Time.deltaTime) >= 0.5)
            {
                CbBehit.CbifBehit = true;
                ShakeCamera.Zhendong = true;
                Player.HpDown = Player.HpDown - Player.HpMax / 40 - ATK;
                ZhanCD = 0;
                Instantiate(ZJtx, Zhandian.transform.position, Zhandian.transform.rotation);
            }
        }
        // Rising only happens after LZBehit has run out. Clearing Mode stops the descent block
        // above from pulling the knight back down.
        if (Zhaning == false && Back == true && Hiting2 && HP > 0 && ZKing == false)
        {
            CbBehit.CbifBehit = false;
            ShakeCamera.Zhendong = false;
            ADWhiteKnight.Play("Back");
            Mode = 0;
            transform.position = new Vector3(transform.position.x, Mathf.MoveTowards(transform.position.y, 2.5f, Time.deltaTime * 10), transform.position.z);
            if (transform.position.y == 2.5f && HP > 0)
            {
                ZKing = true;
                Hiting2 = false;
                Fireing = false;
                Zhaning = false;
                ADWhiteKnight.Play("BeHit");
            }
        }
        // Checked after the rise block, so the rise starts on the following frame.
        if (LZBehit <= 0 && HP > 0)
        {
            Back = true;
            Zhaning = false;
        }

        // Idle wait: re-arms the slam counter every frame and, after five seconds, picks the next
        // attack.
        if (Fireing == false && Zhaning == false && ZKing == true && HP > 0)
        {
            Back = false;
            LZBehit = 10;
            // ZKtimer only grows during the idle wait and is zeroed when an attack is chosen, so
            // each wait lasts the full five seconds.
            if ((ZKtimer += Time.deltaTime) >= 5 && HP > 0)
            {
                ZKing = false;
                ZKtimer = 0;
                // The integer upper bound is exclusive, so Mode is always 1 or 2.
                Mode = Random.Range(1, 3);
            }
        }

        Debug.Log("模式转换" + Mode);
        Debug.Log("NPCHP" + HP);

    }

    //碰撞触发
    void OnTriggerEnter(Collider other)
    {
        //命中
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // Outside a slam, Gj from 0 to 100 hits when Gj <= Player.HitRate, so HitRate 90 hits
            // on 91 of 101 outcomes. Bj <= Player.Crit then makes it a crit.
            if (Zhaning == false)
            {
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        // Color and text are written onto HPxianshi before Instantiate so the
                        // spawned damage number carries them; red marks a normal hit.
                        HP = HP - Player.PtAttack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    else if (Bj <= Player.Crit)
                    {
                        // The cast truncates: PtAttack 75 deals 112, not 112.5. Orange text marks
                        // a crit.
                        HP = HP - (int)(Player.PtAttack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5);
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                }
                // Both checks use the same Gj, so exactly one of hit or miss is shown.
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                // Set even on a miss. Zeroing Behittimer restarts the 0.3-second delay before the
                // BeHit reaction in Update.
                BeHiting = true;
                Behittimer = 0;
            }
            else if (Zhaning == true)
            {
                // While slamming, damage ignores the player's attack value and each hit counts
                // down LZBehit, so ten hits end the slam.
                HP = HP - 1;
                LZBehit = LZBehit - 1;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-1";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        // Same roll as the HitPt branch, with Player.JN1Attack as the base damage.
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            if (Zhaning == false)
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
                    }
                    else if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN1Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5);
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
                Behittimer = 0;
            }
            else if (Zhaning == true)
            {
                HP = HP - 1;
                LZBehit = LZBehit - 1;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-1";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        // Same roll using Player.JN2Attack; a successful hit also spawns JN2jz at the knight, a
        // miss does not.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            if (Zhaning == false)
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
                        Instantiate(JN2jz, transform.position, transform.rotation);
                    }
                    else if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN2Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5);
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
                BeHiting = true;
                Behittimer = 0;
            }
            else if (Zhaning == true)
            {
                HP = HP - 1;
                LZBehit = LZBehit - 1;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-1";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }

        // Same roll using Player.JN3Attack, spawning JN3jz on a successful hit.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            if (Zhaning == false)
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
                    }
                    else if (Bj <= Player.Crit)
                    {
                        HP = HP - (int)(Player.JN3Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5);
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
                BeHiting = true;
                Behittimer = 0;
            }
            else if (Zhaning == true)
            {
                HP = HP - 1;
                LZBehit = LZBehit - 1;
                HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                HPxianshi.GetComponent<TextMesh>().text = "-1";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
        }
    }
}
