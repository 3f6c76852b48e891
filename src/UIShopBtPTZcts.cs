/*
 * Each frame this prices the next Player.PtZclv level in gold, shows attack now and after that
 * level, and turns the button on or off; a click pays and raises the level.
 */
using UnityEngine;

public class UIShopBtPTZcts : MonoBehaviour {
	public UILabel Price;
	public UIScrollBar PtJD;
	public UILabel Before;
	public UILabel After;
	private int PtZctsPrice;
	// Update is called once per frame
	void Update () {
		// Price grows with the cube of the level: level 2 costs 100+100·8=900 gold.
		PtZctsPrice = 100 +100* Player.PtZclv * Player.PtZclv*Player.PtZclv;
		Price.text = PtZctsPrice.ToString () + "金";
		PtJD.barSize = Player.PtZclv/100f;
		Before.text = "ATK：" + (3+2*Player.PtJclv*Player.PtJclv+(3+2*Player.PtJclv*Player.PtJclv)*Player.PtZclv/10).ToString ();
		// Only the PtZclv multiplier steps up here.
		After.text = (3+2*Player.PtJclv*Player.PtJclv+(3+2*Player.PtJclv*Player.PtJclv)*(Player.PtZclv+1)/10).ToString ();
		if (Game.Gold >= PtZctsPrice && Player.PtZclv<=100) {
			GetComponent<UIButton>().isEnabled = true; 
		}
		if(Player.PtZclv==100){
			Price.text = "等级上限";
		}
		if (Game.Gold < PtZctsPrice||Player.PtZclv==100) {
			GetComponent<UIButton>().isEnabled = false; 
		}
	}
	void OnClick(){
		if(Game.Gold >= PtZctsPrice&& Player.PtZclv<=100){
			Game.Gold -= PtZctsPrice;
			Player.PtZclv ++;
		}
	}
}
