/*
 * A Game.Diamonds shop button for Player.JN2Jclv, with the same price curve as the JN1 button;
 * only the ATK base and factor differ, at 30 and 18.
 */
using UnityEngine;

public class UIShopBtJN2Jcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN2JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN2JctsPrice;
	
	void Update () {
		JN2JctsPrice = 10 + 5 * Player.JN2Jclv * Player.JN2Jclv;
		Price.text = JN2JctsPrice.ToString()+"钻";
		// Float division keeps the bar fractional: level 50 fills it to 0.5, where integer
		// division would give 0.
		JN2JD.barSize = Player.JN2Jclv/100f;
		Before.text = "ATK：" + (30 + 18*Player.JN2Jclv*Player.JN2Jclv + (30 + 18*Player.JN2Jclv*Player.JN2Jclv)*Player.JN2Zclv/10).ToString();
		After.text = (30 + 18*(Player.JN2Jclv+1)*(Player.JN2Jclv+1) + (30 + 18*(Player.JN2Jclv+1)*(Player.JN2Jclv+1))*Player.JN2Zclv/10).ToString();
		//价格足够
		if (Game.Diamonds >= JN2JctsPrice && Player.JN2Jclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN2Jclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Diamonds < JN2JctsPrice || Player.JN2Jclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Diamonds >= JN2JctsPrice && Player.JN2Jclv < 101){
			Game.Diamonds -= JN2JctsPrice;
			Player.JN2Jclv ++;
		}else{
		}
	}
}
