/*
 * Gold-priced HP upgrade button. It works like the diamond HP button, but its price is cubic in
 * HpZclv and its preview raises HpZclv by one.
 */
using UnityEngine;

public class UIShopBtHPZcts : MonoBehaviour {

	public UILabel Price;
	public UIScrollBar HPJD;
	public UILabel Before;
	public UILabel After;

	private int HPZctsPrice;

	void Update()
	{
		// Level 0 costs 100 gold and level 3 costs 100 + 2700 = 2800.
		HPZctsPrice = 100 + 100 * Player.HpZclv*Player.HpZclv*Player.HpZclv;
		Price.text = HPZctsPrice.ToString() + "金";
		HPJD.barSize = Player.HpZclv/100.0f;
		
		Before.text = "HP：" + Player.HpMax.ToString ();
		// With HpJclv 0 and HpZclv 0, base = 1000, plus 1000 * 1 / 10 = 100, giving 1100.
		After.text = (1000 + 200 *Player.HpJclv*Player.HpJclv + (1000 + 200 *Player.HpJclv*Player.HpJclv) * (Player.HpZclv+1)/10).ToString ();
	
		if (Game.Gold >= HPZctsPrice && Player.HpZclv<=100) {
			GetComponent<UIButton> ().isEnabled = true;
		}
		if (Player.HpZclv == 100) {
			Price.text = "等级上限";
		}
		// The disable check runs last, so at level 100 or with too little gold the button stays
		// off.
		if (Game.Gold < HPZctsPrice || Player.HpZclv==100) {
			GetComponent<UIButton> ().isEnabled = false;
		}
	}
	
	void OnClick()
	{	
		// Gold and level are rechecked before paying, then the level goes up by one.
		if (Game.Gold >= HPZctsPrice && Player.HpZclv<=100) {
			Game.Gold -= HPZctsPrice;
			Player.HpZclv++;
		}else{				
		}
	}

}
