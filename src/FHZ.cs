/*
 * Acts as a destructible object whose durability grows with Game.level, and reacts to triggers
 * tagged as a pat hit or one of three skill hits. Each hit rolls against Player.HitRate to land
 * and against Player.Crit to crit, subtracts the matching static Player attack value, and spawns a
 * floating damage number; skill 2 and 3 hits also spawn an effect. Update removes the object once
 * HP reaches 0 or NpcNaga.Dead is set, and on removal clears the shared NpcNaga.FY flag and
 * FYtimer.
 */
using UnityEngine;

public class FHZ : MonoBehaviour
{
	//基础属性
	public int HP;//耐久度
	public GameObject HPxianshi;//伤害数值体
	public GameObject JN2jz;//技能2击中动画
	public GameObject JN3jz;//技能3击中动画
	private int Gj;//本次伤害判断的随机值
	private int Bj;//本次暴击判断的随机值
	// Use this for initialization
	void Start () {
		// Durability rises with the square of the level, e.g. level 2 gives 40 + 15*4 = 100.
		HP = 40+15 * Game.level*Game.level;//不同等级耐久度不同
	}
	
	// Update is called once per frame
	void Update () {
		if(HP <= 0||NpcNaga.Dead == true)//耐久度=0/NpcNaga死亡则消亡
		{
			// Unity destroys the object at the end of the frame, so the two reset lines below
			// still run.
			Destroy(gameObject);
			NpcNaga.FY = false;//解除飞翼状态
			NpcNaga.FYtimer = 0;
		}
	}
	void OnTriggerEnter(Collider other)//碰撞响应
	{
		if(other.gameObject.tag == "HitPt" && HP > 0)//触碰的为拍打
		{
			// The integer Random.Range excludes its upper bound, so Gj is 0 to 100; with HitRate
			// 80, 81 of 101 rolls hit.
			Gj = Random.Range(0,101);//初始伤害判定
			if(Gj <= Player.HitRate)
			{
				Bj = Random.Range(0,101);//暴击判定
				// This test and the Bj <= Crit test below are exact opposites, so each landed hit
				// takes exactly one branch.
				if(Bj > Player.Crit)
				{
					HP = HP - Player.PtAttack;
					// The color and text are written onto HPxianshi before it is cloned, so each
					// copy shows the values set for this hit.
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0,0);//伤害文字 红色
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.PtAttack.ToString();
					Instantiate(HPxianshi , transform.position , Quaternion.identity);//生成数值
				}
				if(Bj <= Player.Crit)
				{
					// A crit deals 1.5 times the attack, cut down to an int, e.g. 15 becomes 22.
					HP = HP - (int)(Player.PtAttack *1.5);
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0.5f,0);//暴击文字
					HPxianshi.GetComponent<TextMesh>().text = "-"+(int)(Player.PtAttack *1.5);
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
				}
			}
			// Gj is unchanged since the hit test, so a miss is shown only when no damage was
			// dealt.
			if(Gj > Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color = new Color(0,0.8f,1);//MissUI 蓝色 未击中
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi , transform.position , Quaternion.identity);
			}
		}
		// The HP > 0 checks stop hits from counting after durability runs out but before Update
		// removes the object.
		if(other.gameObject.tag == "HitJN1" && HP > 0)
		{
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate)
			{
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit)
				{
					HP = HP - Player.JN1Attack;
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN1Attack.ToString();
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
				}
				if(Bj <= Player.Crit)
				{
					HP = HP - (int)(Player.JN1Attack *1.5);
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+(int)(Player.JN1Attack *1.5);
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
				}
			}
			if(Gj > Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color = new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi , transform.position , Quaternion.identity);
			}
		}
		if(other.gameObject.tag == "HitJN2" && HP > 0)
		{
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate)
			{
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit)
				{
					HP = HP - Player.JN2Attack;
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN2Attack.ToString();
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
					// The skill 2 effect spawns with the object's rotation, and only on a landed
					// hit.
					Instantiate(JN2jz , transform.position , transform.rotation);//附加技能动画特效
				}
				if(Bj <= Player.Crit)
				{
					HP = HP - (int)(Player.JN2Attack *1.5);
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+(int)(Player.JN2Attack *1.5);
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
					Instantiate(JN2jz , transform.position , transform.rotation);
				}
			}
			if(Gj > Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color = new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi , transform.position , Quaternion.identity);
			}
		}
		if(other.gameObject.tag == "HitJN3" && HP > 0)
		{
			Gj = Random.Range(0,101);
			if(Gj <= Player.HitRate)
			{
				Bj = Random.Range(0,101);
				if(Bj > Player.Crit)
				{
					HP = HP - Player.JN3Attack;
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+Player.JN3Attack.ToString();
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
					// The skill 3 effect also spawns only on a landed hit, never on a miss.
					Instantiate(JN3jz , transform.position , transform.rotation);
				}
				if(Bj <= Player.Crit)
				{
					HP = HP - (int)(Player.JN3Attack *1.5);
					HPxianshi.GetComponent<TextMesh>().color = new Color(1,0.5f,0);
					HPxianshi.GetComponent<TextMesh>().text = "-"+(int)(Player.JN3Attack *1.5);
					Instantiate(HPxianshi , transform.position , Quaternion.identity);
					Instantiate(JN3jz , transform.position , transform.rotation);
				}
			}
			if(Gj > Player.HitRate)
			{
				HPxianshi.GetComponent<TextMesh>().color = new Color(0,0.8f,1);
				HPxianshi.GetComponent<TextMesh>().text = "Miss!!";
				Instantiate(HPxianshi , transform.position , Quaternion.identity);
			}
		}
	}
}
