/*
 * Drives one melee enemy that walks along its negative up axis, drifts sideways at random within
 * fixed x bounds, and takes damage from the player's attack triggers. Start scales HP and attack
 * by Game.level. Update handles death, the short stun after each hit, the sideways reroll and the
 * rigidbody motion on every frame. OnTriggerEnter rolls hit and crit for each player attack tag
 * and spawns a floating number. OnTriggerStay and OnTriggerExit run the timed attack while
 * touching the Chengbao object, and the Hiting and BeHiting flags carry state between these
 * callbacks.
 */
using UnityEngine;

public class NpcMarbas : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the level. Each landed hit lowers it, and any value at or below zero
    /// starts the death sequence in Update.
    /// </summary>
    public int HP;
    int ATK;
    float HitCd;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// Negative, so the velocity set in Update points against transform.up. Stun, Chengbao contact
    /// and death set it to zero, and only the stun-recovery branch puts it back to -0.6.
    /// </summary>
    float MoveSpeed=-0.6f;
    /// <summary>
    /// Bounds for the clamped x position: -0.245 * 10 gives -2.45, and the other bound gives 2.45.
    /// </summary>
    private float bian1 = -0.245f * 10f;
    private float bian2 = 0.245f * 10f;
    public GameObject Marbas;
    Animator ADMarbas;
    float Deadtimer;
    /// <summary>
    /// Template for the floating damage text. Its TextMesh colour and text are set just before each
    /// Instantiate so that the new copy shows them.
    /// </summary>
    public GameObject HPxianshi;
    float BeHitCd;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;
    int Gj;
    int Bj;
    public GameObject JN2jz;
    public GameObject JN3jz;

    void Start()
    {
        Game.NpcName = "玛巴斯";
        ADMarbas = Marbas.GetComponent<Animator>();
        // Both values grow with the level, and HP grows with its square. At level 2, HP is 48 +
        // 10*2*2 = 88 and ATK is 7 + 8*2 = 23.
        HP = 48 + 10 * Game.level * Game.level;
        ATK = 7 + 8 * Game.level;
    }
    void Update()
    {
        // This branch runs every frame until the 3 second timer ends. Removing the collider stops
        // further triggers, and movement and drift are held at zero.
        if (HP <= 0)
        {
            ADMarbas.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            // After 3 seconds of accumulated frame time, the kill is counted in NPC.NPCdead and
            // the rewards are paid once, with gold at 888 per level (2664 at level 3). Then the
            // object is destroyed.
            if(Deadtimer >= 3)
            {
                NPC.NPCdead -= 1;
                Game.Diamonds += 3;
                Game.Gold += 888 * Game.level;

                Destroy(gameObject);
            }
        }
        // Stun after a hit: OnTriggerEnter resets Behittimer, so each new hit restarts the 0.3
        // second stop. While Hiting is true, the enemy stays still however long the timer runs.
        if(BeHiting == true && HP > 0)
        {
            if(Hiting == false)
            {
                Behittimer += Time.deltaTime;
                if (Behittimer >= 0.3f)
                {
                    BeHiting = false;
                    MoveSpeed = -0.6f;
                }
                else
                {
                    MoveSpeed = 0;
                }
            }
            else
            {
                MoveSpeed = 0;
            }

        }
        // Every 0.3 seconds, while alive and not attacking, the drift is rerolled. Random.Range
        // with int bounds returns 0, 1 or 2, so stay, left and right each have a one in three
        // chance.
        ZouweiTimer += Time.deltaTime;
        if(ZouweiTimer >= 0.3f && Hiting == false && HP > 0)
        {
            ZouweiRD = Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if(ZouweiRD == 0)
            {
                Zouwei = 0;
            }
            if (ZouweiRD == 1)
            {
                Zouwei = -0.4f;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 0.4f;
            }
            ZouweiTimer = 0;
        }

        // Velocity carries the forward motion, while x is written straight to the rigidbody
        // position. At drift 0.4 and 0.02 s per frame, x moves 0.008, and the clamp keeps it
        // within -2.45..2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3(
            Mathf.Clamp(GetComponent<Rigidbody>().position.x+Zouwei*Time.deltaTime, bian1, bian2),
            GetComponent<Rigidbody>().position.y,
            GetComponent<Rigidbody>().position.z
            );

        Debug.Log("NPCHP" + HP);
    }

    void OnTriggerEnter(Collider other)   //触发条件为两Collider中isTrigger = True  
        {
        // Every player attack tag uses the same roll. Gj in 0..100 is a hit when it is at most
        // Player.HitRate, so a rate of 90 hits on 91 of 101 values. On a hit, a Bj at most
        // Player.Crit deals 1.5 times damage truncated to int, so 15 becomes 22.
        if (other.gameObject.tag == "HitPt" && HP>0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if(Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADMarbas.Play("BeHit"); 
                    // Red text marks a normal hit, orange marks a crit and light blue marks a
                    // miss.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f,0, 0);                  
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                  Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack*1.5);
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);                   
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if(Gj > Player.HitRate)
            {
                    HPxianshi.GetComponent<TextMesh>().color = new Color(0,0.8f,1);                
                    HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Set on a hit and on a miss alike, so a miss also stalls the enemy for 0.3 seconds.
            BeHiting = true;
            Behittimer = 0;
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
                    ADMarbas.Play("BeHit"); 
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                   Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack*1.5);
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);                   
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
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                  Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // The JN2 effect is spawned only on a landed hit, at the enemy's own position
                    // and rotation.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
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
            // Pushes the enemy 0.2 along y, hit or miss, as a direct position write outside the
            // physics velocity.
            GetComponent<Rigidbody>().position = new Vector3(
            GetComponent<Rigidbody>().position.x,
            GetComponent<Rigidbody>().position.y+0.2F,
            GetComponent<Rigidbody>().position.z
            );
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
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    ADMarbas.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1.0f, 0.5f, 0);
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
            // Same 0.2 push along y as in the JN2 branch, applied on a hit or a miss.
            GetComponent<Rigidbody>().position = new Vector3(
            GetComponent<Rigidbody>().position.x,
            GetComponent<Rigidbody>().position.y + 0.2F,
            GetComponent<Rigidbody>().position.z
            );
            BeHiting = true;
            Behittimer = 0;
        }
    }
    void OnTriggerStay(Collider other)
    {
        // While overlapping Chengbao, the enemy stands still and HitCd builds up. Once HitCd
        // reaches 1 second, one attack fires and the timer restarts, so contact yields one attack
        // per second.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if(HP > 0)
            {
            HitCd += Time.deltaTime;
            if (HitCd >= 1f)
            {
                ADMarbas.Play("Hit");
                Hiting = true;
                CbBehit.CbifBehit = true;
                // Damage is ATK minus Player.Def, clamped to 1..ATK, and is taken from
                // Player.HpDown. With ATK 23, a Def of 5 gives 18, and a Def of 30 still gives 1.
                Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
                HitCd = 0;
                Debug.Log(Player.HpDown);
                    // The attack effect spawns at the Hitdian object, not at the enemy itself.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving Chengbao clears Hiting, which lets the drift reroll and stun recovery run again.
        // Forward movement resumes only through stun recovery.
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }
}
