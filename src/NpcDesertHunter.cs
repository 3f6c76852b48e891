/*
 * Runs a basic enemy that walks along its negative local up axis, strafes randomly sideways within
 * a fixed x range, and attacks while touching an object tagged Chengbao. Update handles the death
 * countdown and rewards, stagger recovery, a 0.3 s strafe re-roll and the Rigidbody motion.
 * OnTriggerEnter applies the player's hits, and skill hits also push it back. OnTriggerStay and
 * OnTriggerExit start and stop the attack. The Hiting flag set by the attack blocks strafing and
 * stagger recovery.
 */
using UnityEngine;

public class NpcDesertHunter : MonoBehaviour
{
    public int HP;
    int ATK;
    float HitCd;
    float BeHitCd;
    /// <summary>
    /// Negative, so the velocity set in Update points down the object's local up axis; 0 stops
    /// forward movement.
    /// </summary>
    float MoveSpeed = -1.5f;
    public GameObject  DesertHunter;
    Animator ADDesertHunter;
    float Deadtimer;
    float Behittimer;
    bool Hiting;
    bool BeHiting;
    int ZouweiRD;
    float Zouwei;
    float ZouweiTimer;
    int Gj;
    int Bj;
    /// <summary>
    /// Inclusive x bounds for the strafe clamp in Update.
    /// </summary>
    float bian1 = -2.45f;
    float bian2 = 2.45f;
    // Start is called before the first frame update
    void Start()
    {
        Game.NpcName = "沙漠猎手";
        ADDesertHunter = DesertHunter.GetComponent<Animator>();
        // At level 3, HP is 40 + 10*3*3 = 130 and ATK is 5 + 7*3 = 26.
        HP = 40 +10*Game.level * Game.level;
        ATK = 5 + 7 * Game.level;
    }


    // Update is called once per frame
    void Update()
    {
        // Zeroing both speeds freezes the body while the death animation plays; removing the
        // collider ends trigger callbacks, so hits and castle attacks stop.
        if (HP <= 0)
        {
            ADDesertHunter.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead"+NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy(gameObject.GetComponent<Collider>());
            // After 3 s the enemy counter drops, 3 diamonds and 988*level gold are paid, and the
            // object is destroyed, so this happens once.
            if ((Deadtimer+=Time.deltaTime) >= 3)
            {
                NPC.NPCdead--;
                Game.Diamonds += 3;
                Game.Gold += 988 * Game.level;
                Destroy(gameObject);
                
            }
        }
        if (BeHiting == true && HP > 0)
        {
            // Behittimer only advances while not attacking, and until it reaches 0.5 s the hunter
            // is held still. This is the only code that sets MoveSpeed back to -1.5, so a hunter
            // stopped by castle contact walks again only after being hit.
            if (Hiting == false && (Behittimer+=Time.deltaTime) >= 0.5)
            {
                BeHiting = false;
                MoveSpeed = -1.5f;
            }
            else
            {
                MoveSpeed = 0;
            }

        }
        // ZouweiTimer keeps counting during an attack but resets only when a new direction is
        // picked, so the first frame after Hiting clears re-rolls at once.
        if ((ZouweiTimer += Time.deltaTime) >= 0.3f)
        {

            if (Hiting == false && HP > 0)
            {
                // Random.Range(0, 3) yields 0, 1 or 2, mapped to no strafe, -1 or +1 units per
                // second along x.
                ZouweiRD = Random.Range(0, 3);
                Debug.Log("ZouweiRD "+ ZouweiRD);
                if (ZouweiRD == 0)
                {
                    Zouwei = 0;
                }

                if (ZouweiRD == 1)
                {
                    Zouwei = -1;
                }
                if (ZouweiRD == 2)
                {
                    Zouwei = 1;
                }
                ZouweiTimer = 0;
            }         
        }
        // Velocity is rewritten each frame from MoveSpeed, and x is moved directly by Zouwei and
        // clamped; from x 2.40 with Zouwei 1 and deltaTime 0.1 it would reach 2.50 but is held at
        // 2.45.
        this.GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        this.GetComponent<Rigidbody>().position = new Vector3( Mathf.Clamp(this.GetComponent<Rigidbody>().position.x+Zouwei * Time.deltaTime, bian1, bian2), this.GetComponent<Rigidbody>().position.y, this.GetComponent<Rigidbody>().position.z);
        Debug.Log("NPCHP" + HP);
    }
    public GameObject NpcHit1;


    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    void OnTriggerEnter(Collider other)
    {
        // Hits land when a 0–100 roll is at most HitRate and crit for 1.5x, truncated, when a
        // second roll is at most Crit; BeHit plays on every hit, even mid-attack.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADDesertHunter.Play("BeHit");
                    // The popup's colour and text are set on the HPxianshi prefab before cloning,
                    // so the spawned copy shows them.
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack * 1.5f);
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.PtAttack * 1.5f);
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // Every branch, misses included, sets BeHiting and restarts Behittimer, which halts
            // forward movement for at least 0.5 s.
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
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP-(int)(Player.JN1Attack*1.5f);
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN1Attack * 1.5f);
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
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5f);
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN2Attack * 1.5f);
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
            // Skills 2 and 3 push the hunter 0.2 up world y whether or not they hit.
            GetComponent<Rigidbody>().position = new Vector3( GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y+0.2f, GetComponent<Rigidbody>().position.z);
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
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack;
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5f);
                    ADDesertHunter.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (int)(Player.JN3Attack * 1.5f);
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
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
            BeHiting = true;
            Behittimer = 0;
        }
    }
    /// <summary>
    /// Leaving the castle trigger ends the attack state so strafing and stagger recovery resume;
    /// HitCd is not reset and carries into the next contact.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Chengbao")
        {
            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }

    /// <summary>
    /// Each physics step in contact stops movement and accumulates HitCd, and an attack fires every
    /// 0.7 s.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                if ((HitCd+=Time.deltaTime) >= 0.7)
                {
                    ADDesertHunter.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus Def clamped to 1..ATK, so ATK 26 against Def 30 gives
                    // Clamp(-4, 1, 26) = 1.
                    Player.HpDown -= Mathf.Clamp(ATK - Player.Def,1,ATK);
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    // The NpcHit1 effect spawns at the Hitdian marker's position and rotation.
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }



        }
    }
}
