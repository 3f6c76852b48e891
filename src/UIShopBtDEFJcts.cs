/*
 * Diamond-priced DEF upgrade button. Update works out the price, the progress bar, and the DEF
 * before and after one more level, and enables the button only when the player can pay and the
 * level is below 100.
 */
using UnityEngine;

public class UIShopBtDEFJcts : MonoBehaviour {
	public UILabel Price;
	public UIScrollBar DEFJD;
	public UILabel Before;
	public UILabel After;
	
	private int DEFJctsPrice;
	

	void Update()
	{
		// Quadratic price: level 3 costs 10 + 5 * 9 = 55 diamonds.
		DEFJctsPrice = 10 + 5 * Player.DefJclv * Player.DefJclv;
		Price.text = DEFJctsPrice.ToString()+ "钻";
		DEFJD.barSize = Player.DefJclv/100.0f;
		
		Before.text = "DEF：" + Player.Def.ToString ();
		// DEF at the next level: with DefJclv 2 and DefZclv 5, base = 1 + 2 * 9 = 19, plus 19 * 5
		// / 10 = 9 (integer), giving 28.
		After.text = (1+2 * (Player.DefJclv+1) * (Player.DefJclv+1) + (1+2 * (Player.DefJclv+1) * (Player.DefJclv+1)) * Player.DefZclv/10).ToString ();
		
		if (Game.Diamonds >= DEFJctsPrice && Player.DefJclv<=100) {
			GetComponent<UIButton> ().isEnabled = true;
		}
		if (Player.DefJclv == 100) {
			Price.text = "等级上限";
		}
		// Runs after the enable check, so a disable here always wins.
		if (Game.Diamonds < DEFJctsPrice || Player.DefJclv==100) {
			GetComponent<UIButton> ().isEnabled = false;
		}
	}
	
	void OnClick()
	{	
		// The check is repeated because Update may not have run since the last purchase.
		if (Game.Diamonds >= DEFJctsPrice && Player.DefJclv<=100) {
			Game.Diamonds -= DEFJctsPrice;
			Player.DefJclv++;
		}else{				
		}

	}
	
}
