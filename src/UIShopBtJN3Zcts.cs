/*
 * A Game.Gold shop button for Player.JN3Zclv, which scales the JN3 ATK value in steps of about a
 * tenth of its base.
 */
using UnityEngine;

public class UIShopBtJN3Zcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN3JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN3ZctsPrice;
	
	void Update () {
		// For example, level 10 costs 100 + 100*1000 = 100100 Game.Gold.
		JN3ZctsPrice = 100 + 100 * Player.JN3Zclv * Player.JN3Zclv * Player.JN3Zclv;
		Price.text = JN3ZctsPrice.ToString()+"金";
		JN3JD.barSize = Player.JN3Zclv/100f;
		Before.text = "ATK：" + (100 + 52*Player.JN3Jclv*Player.JN3Jclv + (100 + 52*Player.JN3Jclv*Player.JN3Jclv)*Player.JN3Zclv/10).ToString();
		After.text = (100 + 52*Player.JN3Jclv*Player.JN3Jclv + (100 + 52*Player.JN3Jclv*Player.JN3Jclv)*(Player.JN3Zclv+1)/10).ToString();
		//价格足够
		if (Game.Gold >= JN3ZctsPrice && Player.JN3Zclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN3Zclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Gold < JN3ZctsPrice || Player.JN3Zclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Gold >= JN3ZctsPrice && Player.JN3Zclv <= 100){
			Game.Gold -= JN3ZctsPrice;
			Player.JN3Zclv ++;
		}else{
		}
	}
}
