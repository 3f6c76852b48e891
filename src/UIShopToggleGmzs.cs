/*
 * A click plays the Zcts and Gmzs panel TweenPosition components forward and the Jcts one in
 * reverse.
 */
using UnityEngine;

public class UIShopToggleGmzs : MonoBehaviour {
	public GameObject Shop_Zcts;
	public GameObject Shop_Jcts;
	public GameObject Shop_Gmzs;
	void OnClick(){
		Shop_Zcts.GetComponent<TweenPosition>().PlayForward();
		Shop_Jcts.GetComponent<TweenPosition>().PlayReverse();
		Shop_Gmzs.GetComponent<TweenPosition>().PlayForward();
	}

}
