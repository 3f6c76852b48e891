using UnityEngine;

/// <summary>
/// The shot of the ranged monsters. It flies down the lane and hurts the castle once, by the
/// shooter's ATK less Def, at least 1.
/// </summary>
public class NPCfashe : MonoBehaviour
{
	public static int ATK;
	float Speed = 3;

	void Update ()
	{
		GetComponent<Rigidbody>().velocity = -transform.up * Speed;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Chengbao")
		{
			CbBehit.CbifBehit = true;
			Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
			Destroy(gameObject);
		}
	}
}
