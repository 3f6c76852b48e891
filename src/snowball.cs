/*
 * Enemy that drifts against its local up axis while wandering sideways between two x bounds, with
 * HP and attack scaled by Game.level in Start. Tagged player hits roll hit and crit chances from
 * Player's static stats, subtract damage and spawn a floating number copied from HPxianshi. Skill
 * hits also spawn an effect and nudge the body up. It ends when Update sees HP at 0, which sets
 * CbBehit.CbifBehit false, or on touching a Chengbao collider, which sets it true and lowers
 * Player.HpDown.
 */
using UnityEngine;
public class Snowball : MonoBehaviour
{
    private float Size;
    public int HP;
    private int ATK;
    private int ZouweiRD;
    /// <summary>
    /// Sideways speed in units per second: +1.5 moves right, -1.5 moves left.
    /// </summary>
    private float Zouwei;
    private float ZouweiTimer;
    private int Gj;
    private int Bj;
    /// <summary>
    /// This scales transform.up, so the body moves 0.5 units per second against its local up axis.
    /// </summary>
    private float MoveSpeed = -0.5f;
    /// <summary>
    /// bian1 and bian2 are the x range the body is kept in. Reaching either edge turns the sideways
    /// drift around.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject SBbaozha;
    // Start is called before the first frame update
    void Start()
    {
        NpcPolymnia.Hiting = false;
        // HP grows with the square of the level: at level 2, HP = 10 + 10 * 2 * 2 = 50.
        HP = 10 + 10 * Game.level * Game.level;
        // ATK grows linearly: at level 2, ATK = 30 + 60 = 90. Only the Chengbao contact uses it.
        ATK = 30 + 30 * Game.level;
        // Integer Range excludes the upper bound, so ZouweiRD is 0, 1 or 2. Only 1 starts the drift
        // to the right, a 1-in-3 chance.
        ZouweiRD = Random.Range(0, 3);
        if (ZouweiRD == 1) { Zouwei = 1.5f; }
        else { Zouwei = -1.5f; }
    }

    // Update is called once per frame
    void Update()
    {
        // Damage only lowers HP in OnTriggerEnter. The death effect and removal happen here, on
        // the next Update.
        if (HP <= 0) { CbBehit.CbifBehit = false;  Instantiate(SBbaozha, Hitdian.transform.position, Hitdian.transform.rotation); Debug.Log("NPC.NPCdead" + NPC.NPCdead); Destroy(gameObject); }
        if (GetComponent<Rigidbody>().position.x <= bian1 && HP > 0) { Zouwei = 1.5f; }
        if (GetComponent<Rigidbody>().position.x >= bian2 && HP > 0) { Zouwei = -1.5f; }
        // Velocity is overwritten every frame, so only this drift persists. Sideways motion is
        // applied through position below.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        // Clamping keeps x inside the bounds. At x = 2.44 with Zouwei 1.5 and a 0.02 s frame, 2.47
        // becomes 2.45, and the next frame's edge check sends the body left.
        GetComponent<Rigidbody>().position = new Vector3(
        Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
        GetComponent<Rigidbody>().position.y,
        GetComponent<Rigidbody>().position.z
        );
        Debug.Log("NPCHP" + HP);
    }
    /// <summary>
    /// The tag decides the damage source. A collider has one tag, so at most one block runs per
    /// contact, and HP &gt; 0 ignores hits once the body is dead.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // Range(0, 101) gives 0 to 100, so a HitRate of 80 hits on 81 of the 101 outcomes.
            Gj = Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 101);
                // This test and Bj <= Crit are complementary, so each landed roll deals exactly
                // one of normal or critical damage.
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    // A crit deals 1.5 times the attack, truncated by the int cast: an attack of
                    // 15 gives 22.5, so 22.
                    HP = HP - (int)(Player.PtAttack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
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
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN1Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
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
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    // JN2jz spawns only when the roll hits, whether normal or critical.
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN2Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            // This runs after the rolls, so the 0.2 upward shift in world y happens on a miss too.
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y+0.2f, GetComponent<Rigidbody>().position.z);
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
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.JN3Attack * 1.5);
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0f, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
            }
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y + 0.2f, GetComponent<Rigidbody>().position.z);
        }
        // Contact with a Chengbao collider ends the body without any hit roll and passes its
        // damage on to the player.
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            CbBehit.CbifBehit = true;
            Instantiate(SBbaozha, Hitdian.transform.position, Hitdian.transform.rotation);
            // Destroy takes effect at the end of the frame, so the HpDown update below still runs.
            Destroy(gameObject);
            // Damage is ATK minus Player.Def, kept between 1 and ATK. With ATK 90, a Def of 100
            // gives 1 and a Def of 30 gives 60.
            Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
            Debug.Log(Player.HpDown);
        }
    }
}
