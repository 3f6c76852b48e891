/*
 * Runs a boss enemy. Start puts its name in Game.NpcName and sets HP from the square of
 * Game.level. Update runs a timed loop that lays six eggs and later raises Egg.Zhaohuan.
 * OnTriggerEnter takes damage from four hit tags, using Player's hit rate, crit chance and attack
 * values. When HP reaches zero, the static Dead flag and CbBehit.CbifBehit are set, and after a 3
 * second delay the boss pays Diamonds and Gold, decrements NPC.NPCdead and destroys itself. Each
 * hit, crit or miss is shown by changing the HPxianshi TextMesh and spawning a copy of it.
 */
using UnityEngine;

public class NpcGiantLizard : MonoBehaviour
    {
        /// <summary>
        /// A static field, so every script reading NpcGiantLizard.Dead sees one shared value; Start
        /// resets it because a static keeps its value from an earlier fight.
        /// </summary>
        public static bool Dead = false;//true=死亡
        public int  HP;//HP
        private float HitCd,BeHitCd;//冷却时间
        public GameObject GiantLizard;//NPC
        private Animator ADGiantLizard;//动画
        private float Deadtimer;//死亡时间
        private float Behittimer;//受击时间
        private bool Hiting,BeHiting;//true=攻击,受击
        /// <summary>
        /// Each holds one Random.Range(0, 101) roll, an int from 0 to 100 inclusive, compared
        /// against Player.HitRate and Player.Crit.
        /// </summary>
        private int Gj,Bj;//概率

        public GameObject HPxianshi;
        public GameObject JN2jz;
        public GameObject JN3jz;
        public GameObject _Egg;//蛋


        private bool Egging;//true=产蛋
        private float PXtimer;//普通状态时间
        /// <summary>
        /// Update reads hitdian[0] to hitdian[5], so the array must hold at least six points or the
        /// egg spawn throws.
        /// </summary>
        public GameObject[] hitdian;//蛋判定点

        private float SCtimer;//释放技能时间

        void Start()
        {
            Game.NpcName = "[英雄] 巨大蜥蜴";
            Dead = false;
            ADGiantLizard = GiantLizard.GetComponent<Animator>();//获取动画
            // Grows with the square of the level: level 2 gives 100 + 80 * 2 * 2 = 420, and level
            // 3 gives 820.
            HP = 100 + 80 * Game.level * Game.level;//最大生命
        }

        void Update()
        {
            // Removing the collider stops further trigger hits. The reward waits until Deadtimer
            // has summed 3 seconds of frame time, so the death animation can play first.
            if (HP <= 0)
            {
                ADGiantLizard.Play("Dead");//死亡动画
                CbBehit.CbifBehit = false;
                Dead = true;
                Debug.Log("NPC.NPCdead" + NPC.NPCdead);
                Destroy(gameObject.GetComponent<Collider>());

                if ((Deadtimer += Time.deltaTime) >= 3)
                {
                    NPC.NPCdead--;
                    // At level 3 this pays 100 diamonds and 3888 * 3 = 11664 gold. Destroy takes
                    // effect at the end of the frame, so the object is gone before this block
                    // could run again.
                    Game.Diamonds += 100;
                    Game.Gold += 3888 * Game.level;//金钱+
                    Destroy(gameObject);
                }
            }

            // Clears the hit flag 0.5 seconds after the last hit.
            if (BeHiting == true && HP> 0 && Hiting == false)
            {

                if ((Behittimer += Time.deltaTime) >= 0.5f)
                {

                    BeHiting = false;

                }
            }

            // The += runs before the && tests, so SCtimer keeps counting while the eggs are out
            // and is zeroed only when the hit fires. With the 10 s wait below, the first eggs
            // appear at 5 s, the hit at 15 s and the next eggs at 20 s, giving a 15 s cycle.
            if ((SCtimer += Time.deltaTime) >= 5f && Egging == false && HP> 0)
            {

                Instantiate(_Egg,hitdian[0].transform.position,hitdian[0].transform.rotation);
                Instantiate(_Egg, hitdian[1].transform.position, hitdian[1].transform.rotation);
                Instantiate(_Egg, hitdian[2].transform.position, hitdian[2].transform.rotation);
                Instantiate(_Egg, hitdian[3].transform.position, hitdian[3].transform.rotation);
                Instantiate(_Egg, hitdian[4].transform.position, hitdian[4].transform.rotation);
                Instantiate(_Egg, hitdian[5].transform.position, hitdian[5].transform.rotation);
                Egging = true;
                PXtimer = 0;

            }

            // PXtimer also grows on every frame whatever the tests give, which is why it is zeroed
            // when the eggs are laid: the 10 s is measured from that moment.
            if ((PXtimer += Time.deltaTime) >= 10f && Egging == true&&HP>0)
            {

                ADGiantLizard.Play("Hit");
                // Raises the static Egg.Zhaohuan flag and reopens the 5 s egg timer by zeroing
                // SCtimer.
                Egg.Zhaohuan = true;
                Hiting = true;
                Egging = false;
                SCtimer = 0;
            }

            // Hiting is cleared in the same Update that set it, so the BeHiting test earlier in
            // the method always reads it as false.
            if (Hiting == true && HP > 0)

            {
                Hiting = false;
            }

            Debug.Log("NPCHP" + HP);

        }


        void OnTriggerEnter(Collider other)
        {
            // Every tag block gives one of three results, a miss, a normal hit or a crit. Each
            // block re-tests HP, so contact after death changes nothing.
            if (other.gameObject.tag == "HitPt" && HP > 0)
            {
                // Hits when Gj <= HitRate. With HitRate 90, the 91 values 0 to 90 hit and 91 to
                // 100 miss, so the chance is 91/101.
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                // Bj is drawn only on a hit, and a crit happens when Bj <= Player.Crit.
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.PtAttack;
                    ADGiantLizard.Play ("BeHit");
                    // The prefab's own TextMesh is changed before Instantiate, so the clone
                    // carries this colour and text: red for a normal hit, orange for a crit and
                    // light blue for a miss.
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.PtAttack.ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);

                }
                // Crit damage is the attack times 1.5 cast to int, so PtAttack 25 deals 37.
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.PtAttack * 1.5);
                    ADGiantLizard.Play ("BeHit");
                        HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                }}
                // Gj does not change between the two tests, so exactly one of the hit and miss
                // paths runs.
                if (Gj > Player.HitRate)
                {    
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
                    Instantiate (HPxianshi,transform.position,Quaternion.identity);
                }
                // Also runs on a miss, so any contact with a hit tag restarts the 0.5 s BeHiting
                // window.
                BeHiting = true;
                Behittimer = 0;

            }
            // The same rolls as HitPt, using Player.JN1Attack.
            if (other.gameObject.tag == "HitJN1" && HP > 0)
            {      
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN1Attack;
                    ADGiantLizard.Play ("BeHit");
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN1Attack.ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);

                }
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN1Attack * 1.5);
                    ADGiantLizard.Play ("BeHit");
                        HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);

                }}
                if (Gj > Player.HitRate)
                {    
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
                    Instantiate (HPxianshi,transform.position,Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            // The same rolls with Player.JN2Attack. A normal hit or a crit also spawns JN2jz at
            // the lizard's position and rotation; a miss spawns nothing extra.
            if (other.gameObject.tag == "HitJN2" && HP > 0)
            {       
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN2Attack;
                    ADGiantLizard.Play ("BeHit");
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN2Attack.ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate ( JN2jz, transform.position, transform.rotation);
                }
                
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN2Attack * 1.5);
                    ADGiantLizard.Play ("BeHit");
                        HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                      Instantiate ( JN2jz, transform.position, transform.rotation);
                }}
                if (Gj > Player.HitRate)
                {    
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
                    Instantiate (HPxianshi,transform.position,Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
            // The same pattern with Player.JN3Attack, spawning JN3jz on a hit or a crit.
            if (other.gameObject.tag == "HitJN3" && HP > 0)
            {     
                Gj = Random.Range(0, 101);
                if (Gj <= Player.HitRate)
                {
                Bj = Random.Range (0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN3Attack;
                    ADGiantLizard.Play ("BeHit");
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + Player.JN3Attack.ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate ( JN3jz, transform.position, transform.rotation);
                }
               
                if (Bj <= Player.Crit)
                {
                    HP -= (int)(Player.JN3Attack * 1.5);
                    ADGiantLizard.Play ("BeHit");
                        HPxianshi.GetComponent<TextMesh> ().color = new Color (1f, 0.5f, 0f);
                    HPxianshi.GetComponent<TextMesh> ().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString ();
                    Instantiate (HPxianshi, transform.position, Quaternion.identity);
                    Instantiate ( JN3jz, transform.position, transform.rotation);
                }}
                if (Gj > Player.HitRate)
                {    
                    HPxianshi.GetComponent<TextMesh> ().color = new Color (0f, 0.8f, 1f);
                    HPxianshi.GetComponent<TextMesh> ().text = "Miss!!";
                    Instantiate (HPxianshi,transform.position,Quaternion.identity);
                }
                BeHiting = true;
                Behittimer = 0;
            }
        }

    }
