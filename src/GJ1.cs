/*
 * Short-lived object with one hit point that either fires or bursts. While NpcWhiteKnight.Hiting1
 * stays true it waits a random one to three seconds, then spawns FasheGJ and the baozha effect. A
 * player hit, or Hiting1 turning false, spawns only baozha. Either way it clears
 * NpcWhiteKnight.GJ1 and destroys itself.
 */
using UnityEngine;
public class GJ1 : MonoBehaviour
{
    private int HP = 1;
    public GameObject HPxianshi;
    private float GJtimer;
    private float GJdelay;
    public GameObject FasheGJ;
    public GameObject baozha;

    // Update is called once per frame
    void Update()
    {
        // Integer Range excludes 4, so the threshold is 1, 2 or 3, rolled anew each frame.
        GJdelay = Random.Range(1, 4);
        if ((GJtimer += Time.deltaTime) >= GJdelay && HP > 0 && NpcWhiteKnight.Hiting1)
        {
            Instantiate(FasheGJ, transform.position, transform.rotation);
            Instantiate(baozha, transform.position, transform.rotation);
            NpcWhiteKnight.GJ1 = false;
            Destroy(gameObject);
        }
        // This branch excludes the one above, since that one needs HP > 0 and Hiting1, so only one
        // exit runs per frame.
        if (HP<= 0 || NpcWhiteKnight.Hiting1==false)
        {
            Instantiate(baozha, transform.position, transform.rotation);
            NpcWhiteKnight.GJ1 = false;
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Each of the four tags costs the single hit point. The HP &gt; 0 test blocks later hits, and
    /// the next Update sees 0 and bursts.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HitPt" && HP > 0)
        {

            HP = HP - 1;
            HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
            HPxianshi.GetComponent<TextMesh>().text = "-1";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
        }
        if (other.gameObject.tag == "HitJN1" && HP > 0)
        {

            HP = HP - 1;
            HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
            HPxianshi.GetComponent<TextMesh>().text = "-1";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
        }
        if (other.gameObject.tag == "HitJN2" && HP > 0)
        {

            HP = HP - 1;
            HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
            HPxianshi.GetComponent<TextMesh>().text = "-1";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
        }
        if (other.gameObject.tag == "HitJN3" && HP > 0)
        {

            HP = HP - 1;
            HPxianshi.GetComponent<TextMesh>().color = new Color(1f, 0f, 0f);
            HPxianshi.GetComponent<TextMesh>().text = "-1";
            Instantiate(HPxianshi, transform.position, Quaternion.identity);
        }
    }
}
