using UnityEngine;

/// <summary>
/// A dragon's breath. It lasts 3 s and, while it touches the castle, hurts it once a second by
/// ATK less Def, at least 1. It goes early when the dragon dies.
/// </summary>
public class NPCfasheLoop : MonoBehaviour
{
	public static int ATK;
	public static bool Dead;
	float timer;
	float HitCd;

	void Start ()
	{
		Dead = false;
	}

	void Update ()
	{
		if ((timer += Time.deltaTime) >= 3 || Dead)
		{
			CbBehit.CbifBehit = false;
			Destroy(gameObject);
		}
	}

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag == "Chengbao" && (HitCd += Time.deltaTime) >= 1)
		{
			CbBehit.CbifBehit = true;
			Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
			HitCd = 0;
		}
	}
}
