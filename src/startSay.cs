/*
 * Plays an intro: every three seconds a new line replaces the last, then the loading overlay fades
 * in and the "playing" scene loads; a click fades the overlay at once and loads three seconds
 * later.
 */
using UnityEngine;

public class startSay : MonoBehaviour {
	public UILabel Say;
	private float timer;
	private float Loadtimer;
	private bool on;
	public UILabel loading;
	public UISprite baidi;
	private int timersay;
	void Start () {
		Say.GetComponent<UILabel> ().text = string.Empty;
	}
	void Update () {
		// The elapsed time is cut to whole seconds, then divided by three to pick the step: 7.5 s
		// gives 7/3=2, the second line.
		timersay = (int)(timer += Time.deltaTime)/3;
		switch (timersay) {
		case 1:
			Say.GetComponent<UILabel> ().text = "天神与恶魔的战争开始";
			break;
		case 2:
			Say.GetComponent<UILabel> ().text = "渺小的人界却被波及……";
			break;
		case 3:
			Say.GetComponent<UILabel> ().text = "沦为这罪恶牺牲的战场";
			break;
		case 4:
			Say.GetComponent<UILabel> ().text = "勇者啊";
			break;
		case 5:
			Say.GetComponent<UILabel>().text = "你可以拯救这里的人们吗？";
			break;
		case 6:
			loading.GetComponent<TweenAlpha>().PlayForward();
			baidi.GetComponent<TweenAlpha>().PlayForward();
			break;
		case 8:
			Application.LoadLevel("playing");
			break;
		}
		if (on) {
			if((Loadtimer+=Time.deltaTime)>=3f){
				Application.LoadLevel("playing");
			}
		}
	}
	void OnClick(){
		loading.GetComponent<TweenAlpha>().PlayForward();
		baidi.GetComponent<TweenAlpha>().PlayForward();
		on = true;
	}
}
