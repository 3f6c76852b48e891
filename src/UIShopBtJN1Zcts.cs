/*
 * Works like the JN1Jclv button, but for Player.JN1Zclv paid with Game.Gold. Update must run
 * before OnClick so that the cached price matches the current level.
 */
using UnityEngine;

public class UIShopBtJN1Zcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN1JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN1ZctsPrice;
	
	void Update () {
		// The price grows with the cube of the level; for example, level 2 gives 100 + 100*8 =
		// 900.
		JN1ZctsPrice = 100 + 100 * Player.JN1Zclv * Player.JN1Zclv * Player.JN1Zclv;
		Price.text = JN1ZctsPrice.ToString()+"金";
		JN1JD.barSize = Player.JN1Zclv/100f;
		Before.text = "ATK：" + (10 + 8*Player.JN1Jclv*Player.JN1Jclv + (10 + 8*Player.JN1Jclv*Player.JN1Jclv)*Player.JN1Zclv/10).ToString();
		// Only the JN1Zclv multiplier moves, so the after value rises by roughly a tenth of the
		// base, truncated.
		After.text = (10 + 8*Player.JN1Jclv*Player.JN1Jclv + (10 + 8*Player.JN1Jclv*Player.JN1Jclv)*(Player.JN1Zclv+1)/10).ToString();
		//价格足够
		if (Game.Gold >= JN1ZctsPrice && Player.JN1Zclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN1Zclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Gold < JN1ZctsPrice || Player.JN1Zclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Gold >= JN1ZctsPrice && Player.JN1Zclv <= 100){
			Game.Gold -= JN1ZctsPrice;
			Player.JN1Zclv ++;
		}else{
		}
	}
}
