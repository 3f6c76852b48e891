/*
 * Runs one enemy in the same way as the bone wolf, with its own numbers: it is faster, sidesteps
 * more narrowly, staggers for less time and gives smaller rewards. Start sets HP and ATK from
 * Game.level, trigger callbacks change HP, BeHiting and Hiting, and Update turns those flags into
 * movement, sidestep rolls and the death countdown. Static fields on Game, Player, NPC and CbBehit
 * carry every effect it has on the rest of the game.
 */
using UnityEngine;

/// @brief 人马骑士敌人的脚本。
public class NpcCentaurs : MonoBehaviour {
    /// @name 生命值（提前定义为public暴露在面板以供调试）
    /// @{
    public int HP;
    /// @}
    private int ATK;          // 攻击力。
    private float HitCd = 0;  // 攻击计数器。
    private float BeHitCd = 0; // 被击计数器。

    public GameObject Centaurs;          // 人马骑士对象。
    /// <summary>
    /// Taken from Centaurs in Start, and every Play call in this class uses it, so Centaurs must be
    /// assigned before Start.
    /// </summary>
    private Animator ADCentaurs;

    private float Deadtimer = 0;    //死亡计时器。
    /// <summary>
    /// Hurt-state timer that each trigger hit resets to 0, so hits landing within 0.3 seconds of
    /// each other keep the enemy still.
    /// </summary>
    private float Behittimer = 0;

    private bool Hiting = false;    //进入碰撞器布尔。
    private bool BeHiting = false; //被攻击动画判定的布尔。


    private float MoveSpeed = -2.5f;//移动速度，受被击影响。

    private int ZouweiRD = 0;//随机随机给一个走位的参数
    private float Zouwei = 0;//随机走位
    private float ZouweiTimer = 0;//随机走位计时器

    /// <summary>
    /// Gj and Bj hold only the most recent rolls, each from 0 to 100 inclusive.
    /// </summary>
    private int Gj = 0; //攻击判定参数。
    private int Bj = 0; //暴击判定参数。


    /// <summary>
    /// Update clamps the rigidbody's x into this -2.45 to 2.45 band every frame.
    /// </summary>
    private float bian1 = -2.45f; //边界1
    private float bian2 = 2.45f;  //边界2
    public GameObject NpcHit1;
    public GameObject Hitdian;
    /// <summary>
    /// The referenced object's TextMesh is rewritten before each Instantiate, and every clone
    /// copies the color and text set just before it.
    /// </summary>
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;

    void Start () {
        Game.NpcName = "人马骑士";         // 显示怪物名称。
        ADCentaurs = Centaurs.GetComponent<Animator> ();   // 需要使用动画
        // At Game.level 2, HP = 35 + 9*2*2 = 71 and ATK = 4 + 5*2 = 14. At level 5 these become
        // 260 and 29.
        HP = 35 + 9 * Game.level * Game.level;          // 怪物血量计算。
        ATK = 4 + 5 * Game.level;                //怪物攻击力。
    }

    void Update () {
        /// 血量为0的时候。
        if (HP <= 0) {
            // Repeats on every frame while HP is 0 or less, keeping the enemy still until it is
            // destroyed.
            ADCentaurs.Play("Dead");       // 人马骑士播放死亡动画。
            CbBehit.CbifBehit = false;      // 承包停止被击。
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0f;            // 停止移动防止被判断。
            Zouwei = 0;
            Destroy (gameObject.GetComponent<Collider> ());  // 碰撞器销毁防止继续造成伤害。
            /// 死亡计时器计时达3秒。
            if ((Deadtimer += Time.deltaTime) >= 3) {
                NPC.NPCdead -= 1;       // 全局受NPC限制的数值减一。
                Game.Diamonds += 2;     // 增加钻石2个。
                Game.Gold += 785 * Game.level;        // 按关卡等级增加金币。
                Destroy (gameObject);   // 删除怪物个体防止尸体卡视野。
            }
        }

        /// 怪物被打的时候，当怪物血量小于0的时候，不判断（BUG：怪物会闪到死亡）。
        if ((BeHiting == true) && (HP > 0)) {
            /// 怪物不在攻击时，被击状况持续0.3秒。
            if ((Hiting == false) && ((Behittimer += Time.deltaTime) >= 0.3)) {
                // Behittimer only advances when Hiting is false, because of the short-circuiting
                // &&. After 0.3 seconds away from the player, the speed returns as -1, not the
                // starting -2.5.
                BeHiting = false;     // 收招。
                MoveSpeed = -1f;          // 回移动状态。
            } else {
                MoveSpeed = 0;        // 如果动画未播放完成或正在攻击，速度保持为0。
            }
        }

        /// 随机走位。每0.2秒给随机量赋参数。
        if ((ZouweiTimer += Time.deltaTime) >= 0.2f && Hiting == false && HP > 0) {
            // ZouweiRD is 0, 1 or 2 with equal odds, for no drift or a drift of 1 unit per second
            // to either side.
            ZouweiRD = Random.Range (0, 3);
            Debug.Log ("ZouweiRD " + ZouweiRD);          //调参函数。
            if (ZouweiRD == 0) {
                Zouwei = 0;
            }
            if (ZouweiRD == 1) {
                Zouwei = -1f;
            }
            if (ZouweiRD == 2) {
                Zouwei = 1f;
            }
            // The timer keeps accumulating during contact, since its += runs before the Hiting
            // test, so a sidestep is rolled right after contact ends.
            ZouweiTimer = 0;
        }
        // Recomputed every frame: -2.5 along up while walking, -1 after a stagger, 0 while hurt,
        // touching the player or dead.
        GetComponent<Rigidbody> ().velocity = transform.up * MoveSpeed;
        // With Zouwei 1 and deltaTime 0.02, x moves 0.02 per frame before being clamped into the
        // band.
        GetComponent<Rigidbody> ().position = new Vector3 (Mathf.Clamp (GetComponent<Rigidbody> ().position.x + Zouwei * Time.deltaTime, bian1, bian2), GetComponent<Rigidbody> ().position.y, GetComponent<Rigidbody> ().position.z);
        /// 走位用的Clamp，两边有碰壁的判断。
        Debug.Log ("NPCHP" + HP);          ///输出血量。
    }

    /// <summary>
    /// Each tagged block rolls to hit against Player.HitRate, then rolls to crit against
    /// Player.Crit. A crit deals (int)(attack*1.5), so JN1Attack 9 gives (int)13.5 = 13.
    /// </summary>
    void OnTriggerEnter (Collider other) {
        /// 普通攻击对怪物的伤害。
        if ((other.gameObject.tag == "HitPt") && (HP > 0)) {
            Gj = Random.Range (0, 101);                    // 判断是否miss。
            if (Gj <= Player.HitRate) {                  // 计算出来小于hitrate的则伤害生效。
                Bj = Random.Range (0, 101);                //判断是否暴击。
                // This test and the Bj <= Crit test below cover every roll, so exactly one damage
                // branch runs per landed hit.
                if (Bj > Player.Crit) {                  // 暴击失败则伤害正常生效。
                    HP = HP - Player.PtAttack;           //怪物血量计算扣除。
                    ADCentaurs.Play("BeHit");          //怪物播放被击动画。
                    // 怪物被击血量飘字显示。
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {             // 暴击后伤害*1.5；
                    HP = HP - (int) (Player.PtAttack * 1.5);
                    ADCentaurs.Play("BeHit");         //怪物被击动画。
                    // 怪物被暴击伤害飘字。
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int) (Player.PtAttack * 1.5)).ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                }
            }
            if (Gj > Player.HitRate) {             //计算出miss的话飘字显示miss。
                HPxianshi.GetComponent<TextMesh>().color = new Color (0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate (HPxianshi, transform.position, Quaternion.identity);
            }
            // Set on a miss as well, so any hit restarts the 0.3-second stagger.
            BeHiting = true;            //被击动画播放锁。
            Behittimer = 0;
        }

        /// 技能1对怪物的伤害。
        if ((other.gameObject.tag == "HitJN1") && (HP > 0)) {
            Gj = Random.Range (0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN1Attack;
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                }
                if (Bj <= Player.Crit) {
                    HP = HP - (int) (Player.JN1Attack * 1.5);
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int) (Player.JN1Attack * 1.5) ).ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                }
            }
            /// 技能未命中的提示。
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color (0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate (HPxianshi, transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0;
        }

        /// 技能2对怪物的伤害。
        if ((other.gameObject.tag == "HitJN2") && (HP > 0)) {
            Gj = Random.Range (0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN2Attack;
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    // Spawned only on a landed skill 2 hit, next to the damage text.
                    Instantiate (JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP = HP - (int) (Player.JN2Attack * 1.5);
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int) (Player.JN2Attack * 1.5)).ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate (JN2jz, transform.position, transform.rotation);
                }
            }
            /// 技能未命中的提示。
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color (0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate (HPxianshi, transform.position, Quaternion.identity);
            }
            /// 技能拖动了怪物
            GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody> ().position.x, GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
            // Skill 2 has already shifted y by 0.2 above, on a hit or a miss alike, before the
            // stagger begins.
            BeHiting = true;
            Behittimer = 0;
        }
        /// 技能3对怪物的伤害。
        if ((other.gameObject.tag == "HitJN3") && (HP > 0)) {
            Gj = Random.Range (0, 101);
            if (Gj <= Player.HitRate) {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit) {
                    HP = HP - Player.JN3Attack;
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate (JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit) {
                    HP = HP - (int) (Player.JN3Attack * 1.5);
                    ADCentaurs.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color (1, 0.5f, 0);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int) (Player.JN3Attack * 1.5)).ToString();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate (JN3jz, transform.position, transform.rotation);
                }
            }
            /// 技能未命中的提示。
            if (Gj > Player.HitRate) {
                HPxianshi.GetComponent<TextMesh>().color = new Color (0, 0.8f, 1f);
                HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate (HPxianshi, transform.position, Quaternion.identity);
            }
            // Skill 3 shifts y by 0.2 whether its roll hit or missed.
            GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody> ().position.x, GetComponent<Rigidbody> ().position.y + 0.2f, GetComponent<Rigidbody> ().position.z);
            /// 拖动技能的攻击怪物判定。
            BeHiting = true;
            Behittimer = 0;
        }
    }

    /// <summary>
    /// Clearing Hiting lets Update end the stagger and resume sidestep rolls. HitCd keeps its
    /// partial value for the next contact.
    /// </summary>
    void OnTriggerExit (Collider other) {
        if (other.gameObject.tag == "Chengbao") {
            Hiting = false;          ///判断出碰撞器。
            CbBehit.CbifBehit = false;       ///让tag为Chengbao的主角不被击。
        }
    }
    /*
     * 怪物与碰撞器的停留触发。
     */
    void OnTriggerStay (Collider other) {
        if (other.gameObject.tag == "Chengbao" && (HP > 0)) { // 扫到tag为Chengbao的碰撞器且怪物血量大于0的时候。
            MoveSpeed = 0f;                // 怪物停止移动。
            Zouwei = 0;
            /// 怪物攻击冷却判断。
            if (HP > 0) {
                // HitCd grows only during contact frames, giving the first strike after 0.7
                // seconds of contact.
                if ((HitCd += Time.deltaTime) >= 0.7f) {  //每0.7秒进行一次攻击判定。
                    ADCentaurs.Play("Hit");          // 人马骑士播放攻击动画。
                    Hiting = true;                    //怪物让主角被击打判定防止穿透伤害正常判定。
                    CbBehit.CbifBehit = true;           // 让主角播放被击画面。
                    // HpDown drops by ATK minus Def, kept between 1 and ATK. With ATK 14 and Def
                    // 10 it drops by 4. With Def 20 it drops by 1.
                    Player.HpDown -= Mathf.Clamp (ATK - Player.Def, 1, ATK);        //让主角的下降HP值等于怪物攻击力-主角防御限制在1到攻击力之间。
                    HitCd = 0;                       //怪物攻击冷却清零为下一次攻击做准备。
                    Debug.Log (Player.HpDown);              // 输出HP下降参数。
                    Instantiate (NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);
                }
            }
        }
    }
}
