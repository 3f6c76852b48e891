/*
 * Runs a timed treasure chest. Start names it in Game.NpcName and sets HP from Game.level.
 * OnTriggerEnter subtracts Player attack values on four hit tags, with a crit roll but no miss
 * roll. Update either pays Gold 3 seconds after HP is gone or removes the chest with a Baozha
 * effect after 30 seconds. Both exits decrement NPC.NPCdead before the object is destroyed.
 */
using UnityEngine;

public class NpcGoldenChest : MonoBehaviour
    {
        private int HP;//HP
        private float Lifetimer;//消失时间
        public GameObject GoldenChest;//NPC
        private Animator ADGoldenChest;//动画
        private float Deadtimer;//死亡时间
        private float Behittimer;//受击时间
        private bool Hiting,BeHiting;//true=攻击,受击
        private int Bj;//概率

        public GameObject HPxianshi;
        public GameObject JN2jz;
        public GameObject JN3jz;
        /// <summary>
        /// Spawned only when the chest times out, not when it is opened.
        /// </summary>
        public GameObject Baozha;

        void Start()
        {
            Game.NpcName = "宝箱";
            ADGoldenChest = GoldenChest.GetComponent<Animator>();//获取动画
            // Level 2 gives 300 + 30 * 2 * 2 = 420, and level 5 gives 1050.
            HP = 300+30*Game.level*Game.level;//最大生命
        }

        void Update()
        {
            // Counts from Start whether or not the chest is being hit; at 30 seconds an unopened
            // chest is removed with no gold paid.
            if ((Lifetimer += Time.deltaTime) >= 30 && HP > 0)
            {
                NPC.NPCdead--;
                Destroy(gameObject);
                // Reading transform after Destroy still works, because Destroy is deferred to the
                // end of the frame.
                Instantiate(Baozha,transform.position,transform.rotation);
            }

            // Once HP is zero, the HP > 0 test above stops the timeout, so after opening
            // NPC.NPCdead drops only through this branch.
            if (HP <= 0)
            {
                ADGoldenChest.Play("ON");//死亡动画
                Debug.Log("NPC.NPCdead" + NPC.NPCdead);
                Destroy(gameObject.GetComponent<Collider>());

                if ((Deadtimer += Time.deltaTime) >= 3)
                {
                    NPC.NPCdead--;
                    // Pays gold only, with no diamonds: level 2 gives 8888 * 2 = 17776.
                    Game.Gold += 8888*Game.level;//金钱+
                    Destroy(gameObject);
                }
            }

            // Hiting is never set in this class, so only BeHiting and HP decide this test.
            if (BeHiting == true && HP> 0 && Hiting == false)
            {

                if ((Behittimer += Time.deltaTime) >= 0.5f)
                {

                    BeHiting = false;

                }
            }

        }

        /// <summary>
        /// There is no hit roll here. Every contact with one of the four tags deals damage, and
        /// only the crit roll changes the amount.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "HitPt" && HP > 0)
            {
                // Crits when Bj <= Player.Crit. Since Bj runs from 0 to 100, Crit 20 gives a
                // 21/101 chance. Crit damage truncates 1.5 times the attack, so 15 becomes 22.
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.PtAttack;
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);


                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.PtAttack * 1.5);
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                // Set on normal hits and crits alike, which starts the 0.5 s window that Update
                // clears.
                BeHiting = true;
                Behittimer = 0;

            }
            if (other.gameObject.tag == "HitJN1" && HP > 0)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN1Attack;
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);


                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN1Attack * 1.5);
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);

                }
                BeHiting = true;
                Behittimer = 0;
            }
            // The JN2 and JN3 tags also spawn JN2jz or JN3jz at the chest's transform, next to the
            // damage number.
            if (other.gameObject.tag == "HitJN2" && HP > 0)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN2Attack;
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN2Attack * 1.5);
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN2jz, transform.position, transform.rotation);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            if (other.gameObject.tag == "HitJN3" && HP > 0)
            {
                Bj = Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN3Attack;
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN3Attack * 1.5);
                    ADGoldenChest.Play("BeHit");
                    HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(HPxianshi, transform.position, Quaternion.identity);
                    Instantiate(JN3jz, transform.position, transform.rotation);
                }
                BeHiting = true;
                Behittimer = 0;
            }
        }

    }
