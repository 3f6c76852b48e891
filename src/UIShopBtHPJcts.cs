/*
 * Diamond-priced HP upgrade button. Each frame it prices the next level, shows progress toward
 * level 100, and previews maximum HP at the next level. The button is enabled only when the player
 * can pay and the level is below 100.
 */
using UnityEngine;

public class UIShopBtHPJcts : MonoBehaviour {
	public UILabel Price;
	public UIScrollBar HPJD;
	public UILabel Before;
	public UILabel After;
	
	private int HPJctsPrice;
	

	void Update()
	{
		// Level 1 costs 10 + 5 * 1 = 15 diamonds.
		HPJctsPrice = 10 + 5 * Player.HpJclv * Player.HpJclv;
		Price.text = HPJctsPrice.ToString()+ "钻";
		HPJD.barSize = Player.HpJclv/100.0f;
		
		Before.text = "HP：" + Player.HpMax.ToString ();
		// With HpJclv 1 and HpZclv 5, base = 1000 + 200 * 4 = 1800, plus 1800 * 5 / 10 = 900,
		// giving 2700.
		After.text = (1000 + 200 * (Player.HpJclv+1) * (Player.HpJclv+1) + (1000 + 200 * (Player.HpJclv+1) * (Player.HpJclv+1)) * Player.HpZclv/10).ToString ();
		
		if (Game.Diamonds >= HPJctsPrice && Player.HpJclv<=100) {
			GetComponent<UIButton> ().isEnabled = true;
		}
		if (Player.HpJclv == 100) {
			Price.text = "等级上限";
		}
		// Evaluated last, so a disable here always overrides the enable above.
		if (Game.Diamonds < HPJctsPrice || Player.HpJclv==100) {
			GetComponent<UIButton> ().isEnabled = false;
		}
	}
	
	void OnClick()
	{	
		// The cost is rechecked on click, since diamonds may have changed since the last Update.
		if (Game.Diamonds >= HPJctsPrice && Player.HpJclv<=100) {
			Game.Diamonds -= HPJctsPrice;
			Player.HpJclv++;
		}else{				
		}

	}
	
}
