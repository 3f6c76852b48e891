using UnityEngine;

/// <summary>
/// The castle. Its stats follow the upgrade levels with the shop's formulas, and the damage the
/// monsters gather in HpDown comes off Hp once a frame.
/// </summary>
public class Player : MonoBehaviour {
	public static int Hp;
	public static int HpMax;
	public static int Mp;
	public static int MpMax;
	public static int Def;
	public static int PtAttack;
	public static int JN1Attack;
	public static int JN2Attack;
	public static int JN3Attack;
	public static int HitRate = 90;//命中率
	public static int Crit = 10;//暴击率
	public static int HpDown;//本帧掉血(负数)
	public static int HpJclv, HpZclv, MpJclv, MpZclv, DefJclv, DefZclv, PtJclv, PtZclv;
	public static int JN1Jclv, JN1Zclv, JN2Jclv, JN2Zclv, JN3Jclv, JN3Zclv;
	public static bool gameover;
	public static bool Pass;

	void Start () {
		Stats ();
		Hp = HpMax;
		Mp = MpMax;
		HpDown = 0;
		gameover = false;
	}

	void Update () {
		Stats ();
		// The monsters subtract their damage from HpDown, so adding it lowers Hp.
		Hp += HpDown;
		HpDown = 0;
		if (Hp <= 0) {
			Hp = 0;
			gameover = true;
		}
		if (Mp < 0) {
			Mp = 0;
		}
	}

	/// <summary>
	/// Each stat is its base from the diamond level plus a tenth of it for each gold level, as the
	/// shop buttons show.
	/// </summary>
	static void Stats () {
		HpMax = Grow (1000 + 200 * HpJclv * HpJclv, HpZclv);
		MpMax = Grow (100 + 20 * MpJclv * MpJclv, MpZclv);
		Def = Grow (1 + 2 * DefJclv * DefJclv, DefZclv);
		PtAttack = Grow (3 + 2 * PtJclv * PtJclv, PtZclv);
		JN1Attack = Grow (10 + 8 * JN1Jclv * JN1Jclv, JN1Zclv);
		JN2Attack = Grow (30 + 18 * JN2Jclv * JN2Jclv, JN2Zclv);
		JN3Attack = Grow (100 + 52 * JN3Jclv * JN3Jclv, JN3Zclv);
	}

	static int Grow (int b, int Zclv) {
		return b + b * Zclv / 10;
	}
}
