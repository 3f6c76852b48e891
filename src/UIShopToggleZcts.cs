/*
 * A click plays all three panel TweenPosition components in reverse, back toward their start
 * positions.
 */
using UnityEngine;

public class UIShopToggleZcts : MonoBehaviour {
	public GameObject Shop_Zcts;
	public GameObject Shop_Jcts;
	public GameObject Shop_Gmzs;
	void OnClick(){
		Shop_Zcts.GetComponent<TweenPosition>().PlayReverse();
		Shop_Jcts.GetComponent<TweenPosition>().PlayReverse();
		Shop_Gmzs.GetComponent<TweenPosition>().PlayReverse();
	}

}
