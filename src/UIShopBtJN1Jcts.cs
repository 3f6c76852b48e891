/*
 * Each frame it recomputes the Game.Diamonds price for raising Player.JN1Jclv, fills the price,
 * bar and before/after ATK labels, and toggles the button. OnClick spends the price cached by the
 * latest Update.
 */
using UnityEngine;

public class UIShopBtJN1Jcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN1JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN1JctsPrice;
	
	void Update () {
		// The price grows with the square of the level; for example, level 3 gives 10 + 5*9 = 55.
		JN1JctsPrice = 10 + 5 * Player.JN1Jclv * Player.JN1Jclv;
		Price.text = JN1JctsPrice.ToString()+"钻";
		JN1JD.barSize = Player.JN1Jclv/100f;
		// This uses integer math, so level 2 with JN1Zclv 5 gives 42 + 42*5/10 = 63, with the
		// bonus truncated.
		Before.text = "ATK：" + (10 + 8*Player.JN1Jclv*Player.JN1Jclv + (10 + 8*Player.JN1Jclv*Player.JN1Jclv)*Player.JN1Zclv/10).ToString();
		After.text = (10 + 8*(Player.JN1Jclv+1)*(Player.JN1Jclv+1) + (10 + 8*(Player.JN1Jclv+1)*(Player.JN1Jclv+1))*Player.JN1Zclv/10).ToString();
		//价格足够
		if (Game.Diamonds >= JN1JctsPrice && Player.JN1Jclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN1Jclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Diamonds < JN1JctsPrice || Player.JN1Jclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Diamonds >= JN1JctsPrice && Player.JN1Jclv <= 100){
			Game.Diamonds -= JN1JctsPrice;
			Player.JN1Jclv ++;
		}else{
		}
	}
}
