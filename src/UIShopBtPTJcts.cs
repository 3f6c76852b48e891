/*
 * Each frame this prices the next Player.PtJclv level in diamonds, shows attack now and after that
 * level, and turns the button on or off; a click pays and raises the level.
 */
using UnityEngine;

public class UIShopBtPTJcts : MonoBehaviour {
	public UILabel Price;
	public UIScrollBar PtJD;
	public UILabel Before;
	public UILabel After;
	private int PtJctsPrice;
	// Update is called once per frame
	void Update () {
		PtJctsPrice = 10 +5* Player.PtJclv * Player.PtJclv;
		Price.text = PtJctsPrice.ToString () + "钻";
		PtJD.barSize = Player.PtJclv/100f;
		// Attack is 3+2·lv² plus a tenth of that per PtZclv, in integer maths: lv 3 and PtZclv 5
		// give 21+105/10=31.
		Before.text = "ATK：" + (3+2*Player.PtJclv*Player.PtJclv+(3+2*Player.PtJclv*Player.PtJclv)*Player.PtZclv/10).ToString ();
		After.text = (3+2*(Player.PtJclv+1)*(Player.PtJclv+1)+(3+2*(Player.PtJclv+1)*(Player.PtJclv+1))*Player.PtZclv/10).ToString ();
		if (Game.Diamonds >= PtJctsPrice && Player.PtJclv<=100) {
			GetComponent<UIButton>().isEnabled = true; 
		}
		if(Player.PtJclv==100){
			Price.text = "等级上限";
		}
		if (Game.Diamonds < PtJctsPrice||Player.PtJclv==100) {
			GetComponent<UIButton>().isEnabled = false; 
		}
	}
	void OnClick(){
		if(Game.Diamonds >= PtJctsPrice && Player.PtJclv<=100){
			Game.Diamonds -= PtJctsPrice;
			Player.PtJclv ++;
		}
	}
}
