/*
 * Opens a panel that shows the player's current HP, maximum HP and the amount of HP that can be
 * restored, then pauses the game 0.2 seconds after opening. The panel is parked off screen at x =
 * -10 until clicked. The restorable amount is capped at a tenth of maximum HP and at the missing
 * HP.
 */
using UnityEngine;

public class UIChengbao : MonoBehaviour {

    public GameObject Chengbao;
	private float timer;
	private bool on;
	
    public UILabel HPnow;
    public UILabel HPmax;
    public UILabel HPup;
    
    /// <summary>
    /// Static so other scripts can read the restore amount; recomputed every frame.
    /// </summary>
    public static int HPupmax;
	
	void Start () {
        Chengbao.gameObject.transform.position = new Vector3(-10, 0, 0);
	}
	
    void Update()
    {
        HPnow.GetComponent<UILabel>().text = Player.Hp.ToString();
        HPmax.GetComponent<UILabel>().text = Player.HpMax.ToString();
        // The two checks together give the smaller of HpMax / 10 (integer division) and the
        // missing HP: with HpMax 1000 and Hp 950, 100 >= 50 gives 50; with Hp 500, 100 < 500 gives
        // 100.
        if (Player.HpMax/10< (Player.HpMax - Player.Hp))
        {
            HPupmax = Player.HpMax / 10;
        }
        if (Player.HpMax / 10 >= (Player.HpMax - Player.Hp))
        {
            HPupmax = Player.HpMax-Player.Hp;
        }
        HPup.GetComponent<UILabel>().text = HPupmax.ToString();
        if (on)
        {
            // The delay lets the open tweens start before timeScale drops to 0.
            if ((timer += Time.deltaTime) >= 0.2)
            {
                Time.timeScale = 0;
                on = false;
                timer = 0;
            }
        }
    }
    
	void OnClick () {
        Chengbao.gameObject.transform.position = Vector3.zero;
        Chengbao.GetComponent<TweenAlpha>().PlayForward();
        Chengbao.GetComponent<TweenScale>().PlayForward();
        on = true;
	}
}
