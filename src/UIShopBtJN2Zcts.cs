/*
 * A Game.Gold shop button for Player.JN2Zclv that shows how one more JN2Zclv level scales the JN2
 * ATK value. It buys that level when Game.Gold covers the cubic price.
 */
using UnityEngine;

public class UIShopBtJN2Zcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN2JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN2ZctsPrice;
	
	void Update () {
		JN2ZctsPrice = 100 + 100 * Player.JN2Zclv * Player.JN2Zclv * Player.JN2Zclv;
		Price.text = JN2ZctsPrice.ToString()+"金";
		JN2JD.barSize = Player.JN2Zclv/100f;
		Before.text = "ATK：" + (30 + 18*Player.JN2Jclv*Player.JN2Jclv + (30 + 18*Player.JN2Jclv*Player.JN2Jclv)*Player.JN2Zclv/10).ToString();
		// At JN2Jclv 0 and JN2Zclv 0, before shows 30 and after adds 30*1/10 = 3, giving 33.
		After.text = (30 + 18*Player.JN2Jclv*Player.JN2Jclv + (30 + 18*Player.JN2Jclv*Player.JN2Jclv)*(Player.JN2Zclv+1)/10).ToString();
		//价格足够
		if (Game.Gold >= JN2ZctsPrice && Player.JN2Zclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN2Zclv == 100){
			// Overwrites the price text set above, for this frame only.
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Gold < JN2ZctsPrice || Player.JN2Zclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Gold >= JN2ZctsPrice && Player.JN2Zclv <= 100){
			Game.Gold -= JN2ZctsPrice;
			Player.JN2Zclv ++;
		}else{
		}
	}
}
