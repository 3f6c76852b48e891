/*
 * Shows the shop panel on click and pauses the game 0.2 seconds later. Start parks the shop off
 * screen at x = -10 and reverses the slide tweens of two of its tabs, which leaves the Zcts tab as
 * the one shown. Resuming is not done here.
 */
using UnityEngine;

public class UIShop : MonoBehaviour {
	public GameObject Shop;
	public GameObject Shop_Zcts;
	public GameObject Shop_Jcts;
	public GameObject Shop_Gmzs;
    private float timer;
    private bool on;

	void Start () {
		Shop.gameObject.transform.position = new Vector3 (-10, 0, 0);
		Shop_Jcts.GetComponent<TweenPosition> ().PlayReverse ();
		Shop_Gmzs.GetComponent<TweenPosition> ().PlayReverse ();
	}
	void Update()
	{
        if (on)
        {
            // The short delay lets the open tweens start before timeScale is set to 0.
            if ((timer += Time.deltaTime) >= 0.2)
            {
                Time.timeScale = 0;
                on = false;
                timer = 0;
            }
        }
	}

	void OnClick () {
		Shop.gameObject.transform.position = Vector3.zero;
		Shop.GetComponent<TweenAlpha> ().PlayForward ();
		Shop.GetComponent<TweenScale> ().PlayForward ();
        on = true;
	}
}
