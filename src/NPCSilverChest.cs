/*
 * Runs a stationary chest target that the player's tagged hit triggers damage. Every hit lands,
 * and only a crit roll is made. Start sets HP from Game.level, and OnTriggerEnter lowers HP and
 * spawns damage text and skill effects. Update handles the 30 s lifetime, the opening countdown
 * once HP is gone, and the BeHiting timer. Either ending, expiry or opening, decrements the shared
 * NPC.NPCdead counter, and only opening adds gold.
 */
using System;
using UnityEngine;

public class NpcSilverChest : MonoBehaviour
{
    private int HP;
    /// <summary>
    /// Seconds since spawn, used for the 30 s expiry in Update.
    /// </summary>
    private float Lifetimer;

    public GameObject SilverChest;
    Animator ADSilverChest;
    private float Deadtimer = 0.0f;

    private float Behittimer = 0.0f;
    private bool Hiting = false;
    private bool BeHiting = false;

    private int Bj;
    public GameObject HPxianshi;
    public GameObject JN2jz;
    public GameObject JN3jz;
    public GameObject Baozha;


    void Start()
    {
        Game.NpcName = "宝箱";

        ADSilverChest = SilverChest.GetComponent<Animator>();

        // HP grows with the square of Game.level: level 3 gives 200 + 20*9 = 380.
        HP = 200 + 20 * Game.level * Game.level;



    }

    // Update is called once per frame
    void Update()
    {

        // This clock runs from spawn; an opened chest is left to its opening animation.
        // Destroy is deferred to the end of the frame, so the explosion can still use this
        // transform afterwards.
        Lifetimer += Time.deltaTime;
        // Requiring HP > 0 keeps this branch and the opening branch below from both decrementing
        // NPC.NPCdead for the same chest.
        if (Lifetimer >= 30 && HP > 0)
        {
            NPC.NPCdead--;
            Destroy(this.gameObject);
            Instantiate(this.Baozha, this.transform.position, this.transform.rotation);
        }

        if (HP <= 0)
        {
            // Replayed on every frame while HP <= 0, until the 3 s countdown removes the chest;
            // removing the collider stops further trigger callbacks.
            ADSilverChest.Play("ON");
            Debug.Log("NPC.NPCdead" + NPC.NPCdead);


            Destroy(this.gameObject.GetComponent<Collider>());
            Deadtimer += Time.deltaTime;
            if (Deadtimer >= 3)
            {
                NPC.NPCdead--;
                // Reached once, since the object is destroyed at the end of this frame; level 3
                // pays 3888*3 = 11664 gold.
                Game.Gold += 3888 * Game.level;

                Destroy(this.gameObject);
            }
        }

        // BeHiting is cleared 0.5 s after the last accepted hit; the chest has no movement for it
        // to pause.
        if (BeHiting && HP > 0 && !Hiting)
        {

            Behittimer += Time.deltaTime;
            if (Behittimer >= 0.5f)
            {
                BeHiting = false;
            }




        }





    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {
            // There is no hit roll here, so every accepted contact deals damage. Bj is 0..100
            // inclusive, and a crit happens when Bj <= Crit, so a Crit of 25 crits on 26 of 101
            // values.
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit)
            {
                HP -= Player.PtAttack;
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.PtAttack.ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }



            if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
            {
                // The cast truncates the crit damage: a PtAttack of 9 gives 13.5 and deals 13.
                HP -= (int)(Player.PtAttack * 1.5);
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.PtAttack * 1.5)).ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }

            // Each accepted contact restarts the 0.5 s BeHiting timer.
            BeHiting = true;
            Behittimer = 0f;
        }


        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit)
            {
                HP -= Player.JN1Attack;
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN1Attack.ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }


            if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
            {
                HP -= (int)(Player.JN1Attack * 1.5);
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN1Attack * 1.5)).ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
            }

            BeHiting = true;
            Behittimer = 0f;

        }



        // Unlike the scorpion, the chest is not lifted by skill hits; only the JN2jz effect is
        // added to the damage text.
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit)
            {
                HP -= Player.JN2Attack;
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN2Attack.ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                Instantiate(this.JN2jz, this.transform.position, this.transform.rotation);
            }


            if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
            {
                HP -= (int)(Player.JN2Attack * 1.5);
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN2Attack * 1.5)).ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                Instantiate(this.JN2jz, this.transform.position, this.transform.rotation);
            }

            BeHiting = true;
            Behittimer = 0f;

        }


        // Same flow as the HitJN2 block, using JN3Attack and the JN3jz effect.
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {
            Bj = UnityEngine.Random.Range(0, 101);
            if (Bj > Player.Crit)
            {
                HP -= Player.JN3Attack;
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1, 0, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + Player.JN3Attack.ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                Instantiate(this.JN3jz, this.transform.position, this.transform.rotation);

            }


            if (Bj <= Player.Crit)//如果<=暴击率，播击中时的动画，伤害是值1.5倍，且飘字成黄色
            {
                HP -= (int)(Player.JN3Attack * 1.5);
                ADSilverChest.Play("BeHit");
                this.HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0.5f, 0);
                this.HPxianshi.GetComponent<TextMesh>().text = "-" + ((int)(Player.JN3Attack * 1.5)).ToString();
                Instantiate(this.HPxianshi, this.transform.position, Quaternion.identity);
                Instantiate(this.JN3jz, this.transform.position, this.transform.rotation);

            }

            BeHiting = true;
            Behittimer = 0f;


        }





    }






}
