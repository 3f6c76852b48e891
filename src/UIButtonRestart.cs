/*
 * Handles a restart click by showing an interstitial ad if one is ready, or requesting one if not,
 * then fades a dark overlay in, mutes audio and loads the "start" scene three seconds later.
 */
using UnityEngine;
using admob;

public class UIButtonRestart : MonoBehaviour {
     
    public UISprite heidi;
    private float timer;
	private bool on;
    
    
	void Update () {
        if (on)
        {
            heidi.GetComponent<TweenAlpha>().PlayForward();
            // Volume stays at zero across the scene load; UIGamestart.Start sets it back to 1.
            AudioListener.volume = 0;
            if ((timer+=Time.deltaTime)>=3)
            {
                timer = 0;
                Application.LoadLevel("start");
            }
        }
	}
    
	void OnClick()
    {
        on = true;
        Admob ad = Admob.Instance();
		if (ad.isInterstitialReady()) {
			ad.showInterstitial();
		} else {
			ad.loadInterstitial();
		}
    }
}
