/*
 * A click plays the Zcts and Jcts panel TweenPosition components forward and the Gmzs one in
 * reverse.
 */
using UnityEngine;

public class UIShopToggleJcts : MonoBehaviour {
	public GameObject Shop_Zcts;
	public GameObject Shop_Jcts;
	public GameObject Shop_Gmzs;
	void OnClick(){
		Shop_Zcts.GetComponent<TweenPosition>().PlayForward();
		Shop_Jcts.GetComponent<TweenPosition>().PlayForward();
		Shop_Gmzs.GetComponent<TweenPosition>().PlayReverse();
	}

}
