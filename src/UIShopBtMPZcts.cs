/*
 * A Game.Gold shop button for Player.MpZclv that shows Player.MpMax against the value with one
 * more MpZclv level.
 */
using UnityEngine;

public class UIShopBtMPZcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar MPJD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int MPZctsPrice;
	
	void Update () {
		MPZctsPrice = 100 + 100 * Player.MpZclv * Player.MpZclv * Player.MpZclv;
		Price.text = MPZctsPrice.ToString()+"金";
		// Float division moves the bar by 0.01 for each level.
		MPJD.barSize = Player.MpZclv/100f;
		Before.text = "MP：" + Player.MpMax.ToString();
		// MpJclv 1 with MpZclv 0 gives 120 + 120*1/10 = 132.
		After.text = (100 + 20*Player.MpJclv*Player.MpJclv + (100 + 20*Player.MpJclv*Player.MpJclv)*(Player.MpZclv+1)/10).ToString();
		//价格足够
		if (Game.Gold >= MPZctsPrice && Player.MpZclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.MpZclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Gold < MPZctsPrice || Player.MpZclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		if (Game.Gold >= MPZctsPrice && Player.MpZclv <= 100){
			Game.Gold -= MPZctsPrice;
			Player.MpZclv ++;
		}else{
		}
	}
}
