/*
 * A Game.Diamonds shop button for Player.JN3Jclv, where ATK uses base 100 and factor 52. The
 * button state is rebuilt each frame from Game.Diamonds and the level.
 */
using UnityEngine;

public class UIShopBtJN3Jcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar JN3JD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int JN3JctsPrice;
	
	void Update () {
		JN3JctsPrice = 10 + 5 * Player.JN3Jclv * Player.JN3Jclv;
		Price.text = JN3JctsPrice.ToString()+"钻";
		JN3JD.barSize = Player.JN3Jclv/100f;
		// At JN3Jclv 1 and JN3Zclv 0, before shows 152 and after shows 100 + 52*4 = 308.
		Before.text = "ATK：" + (100 + 52*Player.JN3Jclv*Player.JN3Jclv + (100 + 52*Player.JN3Jclv*Player.JN3Jclv)*Player.JN3Zclv/10).ToString();
		After.text = (100 + 52*(Player.JN3Jclv+1)*(Player.JN3Jclv+1) + (100 + 52*(Player.JN3Jclv+1)*(Player.JN3Jclv+1))*Player.JN3Zclv/10).ToString();
		//价格足够
		if (Game.Diamonds >= JN3JctsPrice && Player.JN3Jclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.JN3Jclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Diamonds < JN3JctsPrice || Player.JN3Jclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		// Deducts the price and raises the level together, and the next Update then recomputes the
		// higher price and the button state.
		if (Game.Diamonds >= JN3JctsPrice && Player.JN3Jclv <= 100){
			Game.Diamonds -= JN3JctsPrice;
			Player.JN3Jclv ++;
		}else{
		}
	}
}
