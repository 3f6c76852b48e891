using UnityEngine;
    public class NpcGemini2 : MonoBehaviour
{
    /// <summary>
    /// Copied into NPCfashe.ATK on each shot. Start sets it to 10 + 12 * level, so level 1 gives
    /// 22.
    /// </summary>
    private int ATK;
    /// <summary>
    /// Keeps growing while Load is false, so firing resumes on the same frame the shield cycle
    /// resets.
    /// </summary>
    float HitCd=0;
    float BeHitCd=0;
    public GameObject Gemini2;
    Animator ADGemini2;
    /// <summary>
    /// Advances only once NpcGemini1 is also dead. At 3 s the payout happens and this object is
    /// destroyed.
    /// </summary>
    float Deadtimer = 0;
    /// <summary>
    /// Reset by each trigger hit, and advanced only while the reaction guard in Update holds.
    /// </summary>
    float Behittimer = 0;
    /// <summary>
    /// Static and separate from NpcGemini1.Hiting. Each shot here sets it true, and while it stays
    /// set this twin's BeHit clip cannot play.
    /// </summary>
    public static bool Hiting;
    bool BeHiting;
    int Gj;
    int Bj;
    /// <summary>
    /// Template for the popup text. Its TextMesh is set before each Instantiate, so every clone
    /// carries the latest text and color.
    /// </summary>
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject Hitdian;
    public GameObject Fire;
    /// <summary>
    /// Shared static value. NpcGemini1 adds to it when its own shield takes a hit, and nothing here
    /// limits it to the Start value.
    /// </summary>
    public static int HP=0;
    /// <summary>
    /// NpcGemini1 reads this to decide whether it may heal this twin and whether the shared payout
    /// may begin.
    /// </summary>
    public static bool Dead;
    /// <summary>
    /// While true, hits on this twin do no damage and heal NpcGemini1 instead.
    /// </summary>
    bool FY = false;
    /// <summary>
    /// Starting at 3 puts this twin 2 s ahead. Its shield first rises at about 2 s and NpcGemini1's
    /// at about 5 s, and equal cycle lengths keep that gap.
    /// </summary>
    float FYtimer = 3;
    /// <summary>
    /// NpcGemini1's object, used only as the spot for the heal effect and the "+" text.
    /// </summary>
    public GameObject Another;
    public GameObject HPupEffect;
    /// <summary>
    /// Cleared when the shield rises and set again only at the end of the cycle, so no shots fire
    /// in between.
    /// </summary>
    bool Load = true;
    // Use this for initialization
    void Start () {
        Game.NpcName = "[英雄] 双子星";
        Dead = false;
        ADGemini2 = Gemini2.GetComponent<Animator>();
        // Same level formula as NpcGemini1: level 3 gives 70 + 50 * 3 * 3 = 520.
        HP = 70 + 50 * Game.level * Game.level;
        ATK = 10 + 12 * Game.level;
    }
	
	// Update is called once per frame
	void Update () {
		// Runs every frame once HP is at or below 0. Removing the collider stops further trigger
		// hits.
		if(HP <= 0)
        {
            ADGemini2.Play("Dead");
            CbBehit.CbifBehit = false;
            Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(this.gameObject.GetComponent<Collider>());
            // Both twins must be dead before either is paid out and removed.
            if(NpcGemini1.Dead)
            {
                Deadtimer += Time.deltaTime;
                if (Deadtimer >= 3)
                {
                    // NpcGemini1 runs the same payout, so a finished pair lowers NPC.NPCdead by
                    // two and grants the rewards twice.
                    NPC.NPCdead--;
                    Game.Diamonds += 50;
                    Game.Gold += 1888 * Game.level;
                    Destroy(gameObject);
                }
            }
            
        }
        // The timer gains an extra deltaTime per frame inside each nested branch. With steady
        // frames that makes 5 s unshielded, about 2.5 s shielded and about 1.7 s of recovery with
        // firing still paused.
        FYtimer += Time.deltaTime;
        if (FYtimer >= 5&& HP >0&&!Dead)
        {
            FY = true;
            Load = false;
           // Replayed on every frame of the 5 to 15 range. From 10 on it is followed by WaitON in
           // the same frame.
           ADGemini2.Play("WaitOFF");
            FYtimer += Time.deltaTime;
            if(FYtimer >= 10)
            {
                ADGemini2.Play("WaitON");
                // FY is set true just above, so from 10 to 15 it is true only briefly inside
                // Update and reads false when triggers fire.
                FY = false;
                FYtimer += Time.deltaTime;
                if (FYtimer >=15)
                {
                    // A dead twin never reaches this reset, because the outer branch needs HP > 0
                    // and !Dead.
                    FYtimer = 0;
                    Load = true;
                }
            }        
        }
        // Every hit resets Behittimer, so BeHit plays only after 0.3 s with no new hit and while
        // Hiting is false.
        if (BeHiting && HP > 0 && !Dead && !Hiting)
        {
            Behittimer += Time.deltaTime;
            if (Behittimer >= 0.3f)
            {
                   ADGemini2.Play("BeHit");
                    BeHiting = false;
            }
        }
        HitCd += Time.deltaTime;
        // Once the shield cycle ends, HitCd is far past 1, so the first shot comes immediately.
        if (HitCd >= 1 && Load && HP >0 && !Dead)
        {
            ADGemini2.Play("Hit");
            Instantiate(Fire, Hitdian.transform.position, Hitdian.transform.rotation);
            // NPCfashe.ATK is shared with NpcGemini1, so it ends up holding the ATK of the twin
            // that fired most recently.
            NPCfashe.ATK = ATK;
            HitCd = 0;
            Hiting = true;
        }
        // Logs this twin's HP every frame, including after death.
        Debug.Log("NPCHP"+HP);
    }
    /// <summary>
    /// Same four-branch trigger logic as NpcGemini1. Only one tag can match a given collider, and
    /// hits are ignored once HP is at or below 0.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "HitPt" && HP >0)
        {
            if(!FY)
            {
                // The int overload excludes 101, so Gj runs from 0 to 100. With HitRate 100 every
                // roll hits, and with HitRate 0 only a roll of 0 hits.
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    // The following test is the exact complement, so a landed hit takes exactly
                    // one of the two damage paths.
                    if (Bj > Player.Crit)
                    {
                        HP -= Player.PtAttack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack.ToString());
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        // The crit result is truncated: PtAttack 31 times 1.5 is 46.5, which
                        // removes 46.
                        HP -= (int)(Player.PtAttack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }

                }
                // A miss deals no damage but still sets BeHiting below.
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = ("Miss!!");
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            else if (FY)
            {
                // While shielded, no rolls are made and this twin's HP does not change.
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = ("Invalid!!");
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                // The heal needs NpcGemini1 alive. It adds the unmodified attack value, so
                // PtAttack 31 gives NpcGemini1 exactly 31.
                if (!NpcGemini1.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini1.HP += Player.PtAttack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.PtAttack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
        // Mirrors the HitPt branch, with JN1Attack used for both damage and heal.
        if (other.gameObject.tag == "HitJN1"&&HP >0)
        {
            if(!FY)
            {
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP -= Player.JN1Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN1Attack.ToString());
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP -= (int)(Player.JN1Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN1Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }

                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = ("Miss!!");
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            else if (FY)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = ("Invalid!!");
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                if (!NpcGemini1.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini1.HP += Player.JN1Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN1Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
            
        }
        // Mirrors the HitPt branch with JN2Attack. Either kind of landed hit also spawns JN2jz
        // here.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            if (!FY)
            {
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP -= Player.JN2Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN2Attack.ToString());
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                        Instantiate(JN2jz, transform.position, transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP -= (int)(Player.JN2Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN2Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                        Instantiate(JN2jz, transform.position, transform.rotation);
                    }

                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = ("Miss!!");
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            else if (FY)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = ("Invalid!!");
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                if (!NpcGemini1.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini1.HP += Player.JN2Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN2Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
        // Mirrors the HitPt branch with JN3Attack. A landed hit spawns JN3jz, and a shielded hit
        // heals NpcGemini1 by the full JN3Attack.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            if (!FY)
            {
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    if (Bj > Player.Crit)
                    {
                        HP -= Player.JN3Attack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.JN3Attack.ToString());
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                        Instantiate(JN3jz, transform.position, transform.rotation);
                    }
                    if (Bj <= Player.Crit)
                    {
                        HP -= (int)(Player.JN3Attack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.JN3Attack * 1.5)).ToString();
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                        Instantiate(JN3jz, transform.position, transform.rotation);
                    }

                }
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = ("Miss!!");
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            else if (FY)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = ("Invalid!!");
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                if (!NpcGemini1.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini1.HP += Player.JN3Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN3Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
    }
}
