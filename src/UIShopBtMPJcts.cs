/*
 * A Game.Diamonds shop button for Player.MpJclv; unlike the ATK buttons, its before label reads
 * Player.MpMax instead of recomputing the value.
 */
using UnityEngine;

public class UIShopBtMPJcts : MonoBehaviour {
	//	价格
	public UILabel Price;
	//	经验条
	public UIScrollBar MPJD;
	//	强化前后
	public UILabel Before;
	public UILabel After;
	int MPJctsPrice;
	
	void Update () {
		MPJctsPrice = 10 + 5 * Player.MpJclv * Player.MpJclv;
		Price.text = MPJctsPrice.ToString()+"钻";
		MPJD.barSize = Player.MpJclv/100f;
		Before.text = "MP：" + Player.MpMax.ToString();
		// Uses base 100 and factor 20, so MpJclv 0 with MpZclv 0 gives 100 + 20 = 120.
		After.text = (100 + 20*(Player.MpJclv+1)*(Player.MpJclv+1) + (100 + 20*(Player.MpJclv+1)*(Player.MpJclv+1))*Player.MpZclv/10).ToString();
		//价格足够
		if (Game.Diamonds >= MPJctsPrice && Player.MpJclv <= 100){
			GetComponent<UIButton>().isEnabled = true;
		}
		if (Player.MpJclv == 100){
			Price.text = "等级上限";
		}
		//买不起
		if (Game.Diamonds < MPJctsPrice || Player.MpJclv == 100){
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick(){
		// The price comes from the last Update and is not recomputed here.
		if (Game.Diamonds >= MPJctsPrice && Player.MpJclv <= 100){
			Game.Diamonds -= MPJctsPrice;
			Player.MpJclv ++;
		}else{
		}
	}
}
