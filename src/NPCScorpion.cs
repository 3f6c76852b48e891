/*
 * Drives one scorpion enemy: it walks along its negative local up axis, drifts sideways at random
 * inside a fixed x band, attacks any collider tagged "Chengbao" it stays in contact with, and
 * takes damage from the player's tagged hit triggers. Start scales HP and ATK from Game.level.
 * Update then runs the death countdown, the hit-stun timer, the sideways drift and the Rigidbody
 * motion each frame. The trigger callbacks only change HP and the flags and timers (BeHiting,
 * Behittimer, Hiting, HitCd) that Update reads. The class also writes shared static state:
 * Player.HpDown, CbBehit.CbifBehit, NPC.NPCdead, Game.Gold and Game.Diamonds.
 */
using System;
using UnityEngine;

public class NpcScorpion : MonoBehaviour
{
    /// <summary>
    /// Set once in Start and lowered only in OnTriggerEnter; a value of 0 or less switches Update
    /// into the death sequence and makes every trigger handler ignore further contacts.
    /// </summary>
    public int HP;
    private int ATK;

    /// <summary>
    /// Speed along transform.up, so -0.6 moves the scorpion 0.6 units per second along its negative
    /// up axis. Stun, contact and death set it to 0, and only the stun timer in Update puts -0.6
    /// back.
    /// </summary>
    private float MoveSpeed = -0.6f;
    public GameObject Scorpion;
    Animator ADScorpion;
    /// <summary>
    /// Seconds since HP reached 0; the object is removed once this reaches 3.
    /// </summary>
    private float Deadtimer = 0.0f;
    /// <summary>
    /// Seconds of continuous contact with "Chengbao"; an attack fires each time it reaches 0.3 and
    /// it then restarts from 0.
    /// </summary>
    private float HitCd = 0.0f;
    private float BeHitCd = 0.0f;
    private float Behittimer = 0.0f;
    private bool Hiting = false;
    private bool BeHiting = false;

    /// <summary>
    /// Limits of the x band the Rigidbody position is clamped to in Update.
    /// </summary>
    private float bian1 = -2.45f;
    private float bian2 = 2.45f;
    private int ZouweiRD;
    /// <summary>
    /// Sideways speed in units per second, re-rolled to 0, -0.8 or 0.8 every 0.3 s while not
    /// attacking.
    /// </summary>
    private float Zouwei = 0.0f;
    private float ZouweiTimer = 0f;

    private int Gj;
    private int Bj;
    public GameObject NpcHit1;
    public GameObject Hitdian;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;

    void Start()
    {
        Game.NpcName = "蝎子";

        ADScorpion = Scorpion.GetComponent<Animator>();



        // Both stats grow with Game.level, HP quadratically and ATK linearly: level 3 gives HP 20
        // + 7*9 = 83 and ATK 5 + 12 = 17.
        HP = 20 + 7 * Game.level * Game.level;
        ATK = 5 + 4 * Game.level;

    }

    // Update is called once per frame
    void Update()
    {
        // Runs on every frame while HP <= 0, so the Dead animation is replayed and movement zeroed
        // each frame until the 3 s countdown ends. Removing the collider stops any more trigger
        // callbacks for the dying scorpion.
        if (HP <= 0)
        {
            ADScorpion.Play("Dead");
            CbBehit.CbifBehit = false;
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);
            MoveSpeed = 0;
            Zouwei = 0;


            Destroy(this.gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3)
            {
                // Reached once, because the object is destroyed at the end of this frame. At level
                // 3 this pays one diamond and 658*3 = 1974 gold.
                NPC.NPCdead--;

                Game.Diamonds++;
                Game.Gold += 658 * Game.level;
                Destroy(this.gameObject);
            }
        }

        // Hit stun: movement stays at 0 for 0.5 s after the last hit, then resumes at -0.6. While
        // attacking, the timer does not advance, so the stun only counts down once contact with
        // "Chengbao" ends.
        if (BeHiting && HP > 0)
        {
            if (!Hiting)
            {
                Behittimer += Time.deltaTime;
                if (Behittimer >= 0.5f)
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

        ZouweiTimer += Time.deltaTime;
        // The drift is not re-rolled while attacking, and OnTriggerStay keeps Zouwei at 0 during
        // contact.
        if (ZouweiTimer >= 0.3f && !Hiting && HP > 0)
        {
            // The integer overload excludes the upper bound, so this yields 0, 1 or 2, matching
            // the three branches below.
            ZouweiRD = UnityEngine.Random.Range(0, 3);
            Debug.Log("ZouweiRD " + ZouweiRD);
            if (ZouweiRD == 0)
            {
                Zouwei = 0;
            }

            if (ZouweiRD == 1)
            {
                Zouwei = -0.8f;
            }

            if (ZouweiRD == 2)
            {
                Zouwei = 0.8f;
            }


            ZouweiTimer = 0f;
        }

        // Forward motion comes from velocity, while sideways drift moves the position directly and
        // clamps it: x 2.44 + 0.8*0.02 = 2.456 is clamped to 2.45.
        GetComponent<Rigidbody>().velocity = transform.up * MoveSpeed;
        GetComponent<Rigidbody>().position = new Vector3(
        Mathf.Clamp(GetComponent<Rigidbody>().position.x + Zouwei * Time.deltaTime, bian1, bian2),
        (GetComponent<Rigidbody>().position.y),
        (GetComponent<Rigidbody>().position.z)
        );

        Debug.Log("NPCHP" + HP);

    }
    void OnTriggerEnter(Collider other)
    {
        // Each accepted player hit makes a hit roll (Gj) and, on a hit, a crit roll (Bj). The four
        // tag blocks differ only in the attack stat used and, for the skill tags, an extra effect
        // and a lift.
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // The integer Range gives 0..100 inclusive; a hit lands when Gj <= HitRate, so a
            // HitRate of 80 hits on 81 of the 101 values.
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = UnityEngine.Random.Range(0, 101);
                // This test and the Bj <= Crit test below are exact opposites, so exactly one
                // damage branch runs per hit.
                if (Bj > Player.Crit)
                {
                    HP -= Player.PtAttack;
                    ADScorpion.Play("BeHit");
                    // The text and colour are written to the HPxianshi object before Instantiate,
                    // so the spawned copy shows them. The referenced object keeps the last values.
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);

                }



                if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
                {
                    // The cast truncates the crit damage: a PtAttack of 7 gives 10.5 and deals 10.
                    HP -= (int)(Player.PtAttack * 1.5);
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }


            }
            if (Gj > Player.HitRate)//如果签名几率大于命中几率，播飘字动画
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            // Set on misses too, so every accepted contact restarts the 0.5 s stun in Update.
            BeHiting = true;
            Behittimer = 0f;
        }





        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN1Attack;
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }

                if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
                {
                    HP -= (int)(Player.JN1Attack * 1.5);
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                }



            }
            if (Gj > Player.HitRate)//如果签名几率大于命中几率，播飘字动画
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            BeHiting = true;
            Behittimer = 0f;

        }



        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN2Attack;
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    // The skill effect is spawned only on a landed hit, with the scorpion's
                    // rotation.
                    Instantiate(this.JN2jz, this.transform.position, this.transform.rotation);


                }


                if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
                {
                    HP -= (int)(Player.JN2Attack * 1.5);
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(this.JN2jz, this.transform.position, this.transform.rotation);
                }


            }
            if (Gj > Player.HitRate)//如果签名几率大于命中几率，播飘字动画
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }
            

            // Sits outside the hit check, so the scorpion is lifted 0.2 units on a miss as well.
            GetComponent<Rigidbody>().position = new Vector3(
           (GetComponent<Rigidbody>().position.x),
            (GetComponent<Rigidbody>().position.y + 0.2f),
            (GetComponent<Rigidbody>().position.z));//击飞的位置
            BeHiting = true;
            Behittimer = 0f;

        }


        // Same flow as the HitJN2 block, using JN3Attack and the JN3jz effect.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Gj = UnityEngine.Random.Range(0, 101);
            if (Gj <= Player.HitRate)
            {
                Bj = UnityEngine.Random.Range(0, 101);
                if (Bj > Player.Crit)
                {
                    HP -= Player.JN3Attack;
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(this.JN3jz, this.transform.position, this.transform.rotation);

                }


                if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
                {
                    HP -= (int)(Player.JN3Attack * 1.5);
                    ADScorpion.Play("BeHit");
                    this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                    this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                    Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                    Instantiate(this.JN3jz, this.transform.position, this.transform.rotation);

                }

            }
            if (Gj > Player.HitRate)//如果签名几率大于命中几率，播飘字动画
            {
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(0, 0.8f, 1);
                this.HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }


            GetComponent<Rigidbody>().position = new Vector3(
            (GetComponent<Rigidbody>().position.x),
             (GetComponent<Rigidbody>().position.y + 0.2f),
             (GetComponent<Rigidbody>().position.z));//击飞的位置
            BeHiting = true;
            Behittimer = 0f;

        }




    }
    void OnTriggerExit(Collider other)
    {
        // Leaving contact ends the attack state, which lets the stun timer and the sideways
        // re-roll run again.
        if (other.gameObject.tag == "Chengbao")
        {

            Hiting = false;
            CbBehit.CbifBehit = false;
        }
    }


    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Chengbao" && HP > 0)
        {
            // Contact holds the scorpion in place and cancels drift for as long as the overlap
            // lasts.
            MoveSpeed = 0;
            Zouwei = 0;
            if (HP > 0)
            {
                HitCd += Time.deltaTime;
                if (HitCd >= 0.3f)
                {
                    ADScorpion.Play("Hit");
                    Hiting = true;
                    CbBehit.CbifBehit = true;
                    // Damage is ATK minus the player's Def, but at least 1: ATK 17 against Def 20
                    // gives -3, which is clamped up to 1.
                    Player.HpDown -= Mathf.Clamp((ATK - Player.Def), 1, ATK);
                    HitCd = 0f;
                    Debug.Log(Player.HpDown);

                    // The attack effect appears at the Hitdian transform, not at the scorpion.
                    Instantiate(this.NpcHit1, Hitdian.transform.position, Hitdian.transform.rotation);


                }
            }

        }
    }







}
