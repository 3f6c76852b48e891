using UnityEngine;
    public class NpcGemini1 : MonoBehaviour
{
    /// <summary>
    /// Attack value passed to NPCfashe.ATK on every shot. Start sets it from the level: level 3
    /// gives 10 + 12 * 3 = 46.
    /// </summary>
    private int ATK;
    /// <summary>
    /// Seconds since the last shot. It keeps growing while Load is false, so the shot fires on the
    /// very frame Load turns true again.
    /// </summary>
    float HitCd=0;
    float BeHitCd=0;
    public GameObject Gemini1;
    Animator ADGemini1;
    /// <summary>
    /// Starts counting only after both twins are dead. After 3 s the reward is paid and this object
    /// is destroyed.
    /// </summary>
    float Deadtimer = 0;
    /// <summary>
    /// Every trigger hit resets it to 0, and it advances only while the hit-reaction guard in
    /// Update holds.
    /// </summary>
    float Behittimer = 0;
    /// <summary>
    /// Static, so all NpcGemini1 instances share it. Each shot sets it true, and the BeHit guard in
    /// Update needs it false, so the hit reaction cannot play while it stays set.
    /// </summary>
    public static bool Hiting;
    /// <summary>
    /// Any trigger hit sets it, a miss included, and playing the BeHit clip clears it.
    /// </summary>
    bool BeHiting;
    /// <summary>
    /// Latest hit roll, from 0 to 100, compared with Player.HitRate.
    /// </summary>
    int Gj;
    /// <summary>
    /// Latest crit roll, from 0 to 100, compared with Player.Crit.
    /// </summary>
    int Bj;
    /// <summary>
    /// Template for the floating text. Its TextMesh color and text are set before each Instantiate,
    /// so the clone shows those values.
    /// </summary>
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject Hitdian;
    public GameObject Fire;
    /// <summary>
    /// Static, so instances share it. NpcGemini2 adds to it when its own shield absorbs a hit, and
    /// nothing here caps it at the Start value.
    /// </summary>
    public static int HP=0;
    /// <summary>
    /// Static flag. NpcGemini2 reads it to decide whether it may heal this twin and whether its own
    /// death payout may start.
    /// </summary>
    public static bool Dead;
    /// <summary>
    /// True while the shield is up. A hit then deals no damage here and heals the other twin
    /// instead.
    /// </summary>
    bool FY = false;
    /// <summary>
    /// Drives the shield cycle in Update. It starts at 0 here and at 3 in NpcGemini2, so the two
    /// shields rise at different times.
    /// </summary>
    float FYtimer = 0;
    /// <summary>
    /// The other twin. Its transform is used only to place the heal effect and the heal text.
    /// </summary>
    public GameObject Another;
    public GameObject HPupEffect;
    /// <summary>
    /// Goes false when the shield rises and returns true only when the cycle resets, which pauses
    /// firing for that whole span.
    /// </summary>
    bool Load = true;
    // Use this for initialization
    void Start () {
        Game.NpcName = "[英雄] 双子星";
        Dead = false;
        ADGemini1 = Gemini1.GetComponent<Animator>();
        // HP grows with the square of the level: level 2 gives 70 + 50 * 2 * 2 = 270, and level 4
        // gives 870.
        HP = 70 + 50 * Game.level * Game.level;
        ATK = 10 + 12 * Game.level;
    }
	
	// Update is called once per frame
	void Update () {
		// Once HP is at or below 0, this block runs every frame. The Dead clip is replayed and the
		// collider is destroyed, so no more triggers arrive.
		if(HP <= 0)
        {
            ADGemini1.Play("Dead");
            CbBehit.CbifBehit = false;
            Dead = true;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            Destroy(this.gameObject.GetComponent<Collider>());
            // The payout waits until NpcGemini2.Dead is also set. Until then this twin stays in
            // place in its dead state.
            if(NpcGemini2.Dead)
            {
                Deadtimer += Time.deltaTime;
                if (Deadtimer >= 3)
                {
                    // Each twin runs this for itself. When both die, the count drops once per
                    // twin, and diamonds and gold are each added twice.
                    NPC.NPCdead--;
                    Game.Diamonds += 50;
                    Game.Gold += 1888 * Game.level;
                    // Destroy takes effect after the current frame's updates, so this payout
                    // branch runs only once before the object is gone.
                    Destroy(gameObject);
                    
                }
            }
            
        }
        // Up to 5 the timer gains one deltaTime per frame. In the shield branch it gains a second,
        // and past 10 a third. With steady frames, the shield (5 to 10) lasts about 2.5 s, the
        // recovery (10 to 15) about 1.7 s, and a full cycle about 9.2 s.
        FYtimer += Time.deltaTime;
        // This is skipped once the twin is dead, so a dead twin never raises the shield and never
        // resets the timer.
        if (FYtimer >= 5 && HP >0 && !Dead)
        {
            FY = true;
            Load = false;
            ADGemini1.Play("WaitOFF");
            FYtimer += Time.deltaTime;
            if (FYtimer >= 10)
            {
                // From 10 on, FY is set true above and false here in the same frame. Each Update
                // therefore ends with FY false, so hits in this phase deal damage while Load still
                // blocks firing.
                ADGemini1.Play("WaitON");
                FY = false;
                FYtimer += Time.deltaTime;
                if (FYtimer >= 15)
                {
                    // Resetting to 0 restarts the 5 s unshielded wait. Load comes back only here,
                    // so firing resumes only at the end of the cycle.
                    FYtimer = 0;
                    Load = true;
                }
            }
        }
        // The BeHit clip plays 0.3 s after the latest hit. Each new hit resets Behittimer, so a
        // run of quick hits keeps pushing the clip back.
        if (BeHiting && HP > 0 && !Dead&&!Hiting)
        {
            Behittimer += Time.deltaTime;
            // The 0.3 s delay is counted only while the guard holds.
            if (Behittimer >= 0.3f)
            {
                    ADGemini1.Play("BeHit");
                    BeHiting = false;
            }
        }
        // HitCd grows even while Load is false. After a shield cycle it is well past 1, so the
        // next shot comes on the first frame Load is true.
        HitCd += Time.deltaTime;    
        if (HitCd >= 1 && Load && HP > 0 && !Dead)
        {
            ADGemini1.Play("Hit");
            // The projectile spawns at Hitdian's position and rotation. NPCfashe.ATK is static and
            // both twins write it, so it holds the ATK of whichever twin fired last.
            Instantiate(Fire, Hitdian.transform.position, Hitdian.transform.rotation);
            NPCfashe.ATK = ATK;
            HitCd = 0;
            Hiting = true;
        }
        Debug.Log("NPCHP"+HP);
    }
    /// <summary>
    /// Four tag checks follow, all with the same shape. A collider has one tag, so at most one
    /// branch runs. The HP &gt; 0 checks ignore hits on a twin already at 0.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "HitPt" &&HP >0)
        {
            if(!FY)
            {
                // Random.Range with ints leaves out the upper bound, so the roll runs from 0 to
                // 100. With HitRate 90, 91 of the 101 values hit.
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                    Bj = Random.Range(0, 101);
                    // The crit test below is the exact complement of this one, so every landed hit
                    // is either normal or critical, never both.
                    if (Bj > Player.Crit)
                    {
                        HP -= Player.PtAttack;
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + Player.PtAttack.ToString());
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }
                    if (Bj <= Player.Crit)
                    {
                        // A crit deals 1.5 times the attack, truncated to an int: PtAttack 25
                        // removes 37.
                        HP -= (int)(Player.PtAttack * 1.5);
                        HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                        HPxianshi.GetComponent<TextMesh>().text = ("-" + (int)(Player.PtAttack * 1.5)).ToString();
                        Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    }

                }
                // This is the complement of the hit test, so each roll shows exactly one popup.
                if (Gj > Player.HitRate)
                {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                    HPxianshi.GetComponent<TextMesh>().text = ("Miss!!");
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                // This runs on a miss too, so a miss still queues the delayed BeHit clip.
                BeHiting = true;
                Behittimer = 0;
            }
            else if (FY)
            {
                // While the shield is up there is no roll, and this twin's HP stays unchanged.
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = ("Invalid!!");
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                // The heal uses the raw attack with no hit or crit roll: PtAttack 25 adds exactly
                // 25. There is no heal once the other twin is dead.
                if (!NpcGemini2.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    // A hit on the shielded twin heals the other one, as NpcGemini2 heals NpcGemini1.HP.
                    NpcGemini2.HP += Player.PtAttack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.PtAttack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
        // Same flow as the HitPt branch, with Player.JN1Attack as both the damage and the heal
        // amount.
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
                if (!NpcGemini2.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini2.HP += Player.JN1Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN1Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
            
        }
        // Same flow using JN2Attack. A landed hit, normal or critical, also spawns JN2jz at this
        // twin's pose.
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
                if (!NpcGemini2.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini2.HP += Player.JN2Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN2Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
        // Same flow using JN3Attack. A landed hit also spawns JN3jz here, and a shielded hit heals
        // NpcGemini2 by the full JN3Attack.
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
                if (!NpcGemini2.Dead)
                {
                    Instantiate(HPupEffect, Another.transform.position, Another.transform.rotation);
                    NpcGemini2.HP += Player.JN3Attack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0, 1, 0.3f);
                    HPxianshi.GetComponent<TextMesh>().text = ("+" + Player.JN3Attack.ToString());
                    Instantiate(HPxianshi, Another.transform.position, Quaternion.identity);
                }
            }
        }
    }
}
