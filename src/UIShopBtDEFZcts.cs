/*
 * Gold-priced DEF upgrade button. It uses the same layout as the diamond button, with a cubic
 * price, and its preview raises DefZclv instead of DefJclv.
 */
using UnityEngine;

public class UIShopBtDEFZcts : MonoBehaviour {

	public UILabel Price;
	public UIScrollBar DEFJD;
	public UILabel Before;
	public UILabel After;

	private int DEFZctsPrice;

	void Update()
	{
		// Level 2 costs 100 + 100 * 8 = 900 gold.
		DEFZctsPrice = 100 + 100 * Player.DefZclv*Player.DefZclv*Player.DefZclv;
		Price.text = DEFZctsPrice.ToString() + "金";
		DEFJD.barSize = Player.DefZclv/100.0f;

        Before.text = "DEF：" + Player.Def.ToString();
		// With DefJclv 2 and DefZclv 0, base = 1 + 8 = 9, plus 9 * 1 / 10 = 0 in integer math, so
		// the preview stays at 9.
		After.text = (1 + 2 * Player.DefJclv * Player.DefJclv + (1 + 2 * Player.DefJclv * Player.DefJclv) * (Player.DefZclv+1) / 10).ToString();

			
		if (Game.Gold >= DEFZctsPrice && Player.DefZclv<=100) {
			GetComponent<UIButton> ().isEnabled = true;
		}
		if (Player.DefZclv == 100) {
			Price.text = "等级上限";
		}
		// This disable check comes after the enable check, so it overrides it.
		if (Game.Gold < DEFZctsPrice || Player.DefZclv==100) {
			GetComponent<UIButton> ().isEnabled = false;
		}
	}
	
	void OnClick()
	{	
		// Gold and level are rechecked at click time before the price is deducted.
		if (Game.Gold >= DEFZctsPrice && Player.DefZclv<=100) {
			Game.Gold -= DEFZctsPrice;
			Player.DefZclv++;
		}else{				
		}
	}

}
