using UnityEngine;

/// <summary>
/// The blast a swamp worm leaves as it dies. A castle inside it loses baozhaATK once; the blast
/// is gone after half a second.
/// </summary>
public class Baozha : MonoBehaviour
{
	public static int baozhaATK;
	float timer;
	bool hit;

	void Update ()
	{
		if ((timer += Time.deltaTime) >= 0.5f)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Read here, not when the blast is made: the worm sets it right after the Instantiate.
		if (other.gameObject.tag == "Chengbao" && !hit)
		{
			hit = true;
			Player.HpDown -= baozhaATK;
		}
	}
}
