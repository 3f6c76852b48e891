/*
 * Drives a boss enemy that walks along its local up axis, wanders sideways at random and attacks a
 * "Chengbao" target while inside its trigger. Update handles death and rewards, recovery after
 * being hit, the dodge jump and movement. The three trigger callbacks feed it through shared
 * flags. OnTriggerEnter sets BeHiting and shanbi, and OnTriggerStay and OnTriggerExit set Hiting
 * and MoveSpeed. Player stats, Game.level and the static CbBehit.CbifBehit and NPC.NPCdead link it
 * to the rest of the game.
 */
using UnityEngine;

public class NpcNemeanlion : MonoBehaviour {

    public int HP ;
    private int ATK ;
    private float HitCd ;
	private float BeHitCd ;
	public GameObject Nemeanlion ;
	private Animator ADNemeanlion;
	/// <summary>
	/// Speed along transform.up, negative so the body moves against its local up axis. It is zeroed
	/// while attacking or dead and reset to -2.5 on recovery.
	/// </summary>
	private float MoveSpeed = -2.5f ;
	private float Deadtimer ;
	private float Behittimer ;
    private bool Hiting;
    private bool BeHiting ;
    private int ZouweiRD ;
    /// <summary>
    /// Update clamps x to bian1..bian2 every frame, so neither the wandering nor the dodge jump can
    /// leave -2.45..2.45.
    /// </summary>
    private float bian1 = -2.45f ;
    private float bian2 = 2.45f ;
    private float Zouwei ;
	private float ZouweiTimer ;
    private int Gj;
    private int Bj;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    public GameObject HPxianshi ;
    /// <summary>
    /// Set on a miss or on any skill hit, and consumed by Update in the next frame to perform one
    /// dodge jump.
    /// </summary>
    private bool shanbi = false;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject Canying ;
    // Use this for initialization
    void Start () {
		Game.NpcName = "[英雄] 尼米亚猛狮";
		ADNemeanlion = Nemeanlion.GetComponent<Animator> ();
        // Both stats grow with the level; HP grows with its square. At level 2, HP = 180 + 60*4 =
        // 420 and ATK = 30 + 15*2 = 60.
        HP = 180 + 60*Game.level*Game.level;
        ATK = 30 + 15*Game.level;
    }

	// Update is called once per frame
	void Update () {
        // This branch runs every frame while HP <= 0. Removing the collider stops further
        // triggers. The kill counter and rewards change only once Deadtimer reaches 3 s, in the
        // same frame the object is destroyed.
        if (HP <= 0)
        {
            ADNemeanlion.Play("Dead");
            CbBehit.CbifBehit = false;
            print("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;
            Destroy (gameObject.GetComponent<Collider>());
			if ((Deadtimer += Time.deltaTime) >= 3f) {
                NPC.NPCdead--;
                Game.Diamonds += 100;
                Game.Gold += 3888*Game.level;
                Destroy (gameObject);
			}
		}
		if (BeHiting && HP > 0) {
			if (!Hiting) {
				// Recovery is held off while attacking. It needs 0.5 s since the last trigger,
				// because every trigger resets Behittimer.
				if ((Behittimer += Time.deltaTime) >= 0.5f && !shanbi) {
					BeHiting = false;
					MoveSpeed = -2.5f ;
				}
			}
		// The dodge moves one MoveTowards step of deltaTime*100 toward a random integer target: x
		// in -4..3 and y in 3..9, since int Random.Range excludes its max. At 60 fps the step is
		// about 1.67 units, and the clamp below pulls x back inside ±2.45.
		if (shanbi == true) {
			transform.position = new Vector3 (Mathf.MoveTowards(transform.position.x , Random.Range(-4,4), Time.deltaTime*100), Mathf.MoveTowards(transform.position.y , Random.Range(3,10) , Time.deltaTime*100), transform.position.z);
			BeHiting = false ;
            shanbi = false;
            MoveSpeed = -2.5f;
        }
		}
		// Every 0.3 s while alive and not attacking, a roll of 0, 1 or 2 sets the sideways speed
		// to 0, -2 or +2 units per second.
		if((ZouweiTimer += Time.deltaTime) >= 0.3f  && !Hiting && HP > 0 )
            {
                ZouweiRD = Random.Range(0, 3);
            print("ZouweiRD " + ZouweiRD);
            if ( ZouweiRD == 0) {
				Zouwei = 0 ;
			}
            if (ZouweiRD == 1)
            {
                Zouwei = -2;
            }
            if (ZouweiRD == 2)
            {
                Zouwei = 2 ;
            } 
            ZouweiTimer = 0 ;
        }
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
                // Sideways drift is written straight into the position and clamped. For example, x
                // 2.44 plus 2*0.02 would be 2.48 and is held at 2.45.
                GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        print("NPCHP" + HP);
    }
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "HitPt" && HP>0) {
            // Gj and Bj are 0..100 inclusive, so a HitRate of 100 always hits. A crit deals 1.5
            // times the attack, truncated: PtAttack 25 gives 37.
            Gj = Random.Range(0, 100 + 1);
            if (Gj <= Player.HitRate)
            {
                Bj = Random.Range(0, 100 + 1);
                if (Bj > Player.Crit)
                {
                    HP = HP - Player.PtAttack;
                    ADNemeanlion.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + (Player.PtAttack).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit)
                {
                    HP = HP - (int)(Player.PtAttack*1.5);
                    ADNemeanlion.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack*1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                }

            }
            if (Gj > Player.HitRate)
            {
                HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(HPxianshi, transform.position, Quaternion.identity);
                Instantiate(Canying, transform.position, Quaternion.identity);
                shanbi = true;
            }
            
            BeHiting = true;
            Behittimer = 0;
		}
        // Skill tags deal no damage here and always cause the same text and dodge as a miss.
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
            HPxianshi.GetComponent<TextMesh>().text = "Invalid!!";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
            Instantiate(Canying, transform.position, Quaternion.identity);
            shanbi = true;
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN2" && HP>0)
        {
            HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
            HPxianshi.GetComponent<TextMesh>().text = "Invalid!!";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
            Instantiate(Canying, transform.position, Quaternion.identity);
            shanbi = true;
            BeHiting = true;
            Behittimer = 0;
        }
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
            HPxianshi.GetComponent<TextMesh>().text = "Invalid!!";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
            Instantiate(Canying, transform.position, Quaternion.identity);
            shanbi = true;
            BeHiting = true;
            Behittimer = 0;
        }
    }
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Chengbao") {
			Hiting = false;
            CbBehit.CbifBehit = false;
            MoveSpeed = -2.5f ;
		}
	}
    void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Chengbao" && HP>0) {
			MoveSpeed = 0;
            Zouwei = 0;
            if (HP >0 ) {
				// HitCd grows only during contact, so a strike lands every 0.3 s in the trigger.
				// HpDown drops by ATK minus Player.Def, clamped to 1..ATK; ATK 60 against Def 70
				// still takes 1.
				if ((HitCd += Time.deltaTime) >= 0.3f ) {
					ADNemeanlion.Play ("Hit");
					Hiting = true;
                    CbBehit.CbifBehit = true;
					Player.HpDown -= Mathf.Clamp (ATK - Player.Def , 1 , ATK );
                    HitCd = 0;
                    Debug.Log(Player.HpDown);
                    Instantiate(NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
			} 
		}
	}
}
