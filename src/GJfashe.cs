using UnityEngine;

/// <summary>
/// The sword wave of the white knight's orbs. It flies toward the castle and hurts it once, by
/// ATK less Def, at least 1.
/// </summary>
public class GJfashe : MonoBehaviour
{
	public static int ATK;
	float Speed = 5;

	void Update ()
	{
		GetComponent<Rigidbody>().velocity = -transform.up * Speed;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Chengbao")
		{
			Player.HpDown -= Mathf.Clamp(ATK - Player.Def, 1, ATK);
			Destroy(gameObject);
		}
	}
}
