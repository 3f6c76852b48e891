using UnityEngine;

/// <summary>
/// Spawns one snowball after a delay, then removes itself.
/// </summary>
public class SBstart : MonoBehaviour
{
	public GameObject SnowBall;//雪球
	private float timer;//雪球发射计时器

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;//计时器启动
		// Fires once; destroying itself prevents repeats.
		if(timer >= 0.4)//0.4s后发射 SnowBall
		{
			Instantiate(SnowBall , transform.position , transform.rotation);
			Destroy(gameObject);
		}
	}
}
