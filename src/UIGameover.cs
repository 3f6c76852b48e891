/*
 * Shows the game-over panel while Player.gameover is set and keeps it off screen otherwise. Once
 * the flag is up, it replays the restart button slide and two sprite fades every three seconds.
 * Each frame the death message label is copied from NPCsay.Say.
 */
using UnityEngine;

public class UIGameover : MonoBehaviour {

    public UILabel DeadSay;
    private float timer;
    public UIButton restart;
    public UISprite re;
    public UISprite over;


    void Start()
    {        
        transform.position = new Vector3(-10, 0, 0);
    }	

    void Update()
    {
        if (Player.gameover)
        {
            transform.position = Vector3.zero;
            if((timer+=Time.deltaTime)>=3f)
            {
                restart.GetComponent<TweenPosition>().PlayForward();
                over.GetComponent<TweenAlpha>().PlayForward();
                re.GetComponent<TweenAlpha>().PlayForward();
                // Resetting the timer makes the tweens fire again every three seconds for as long
                // as gameover stays true.
                timer = 0;
            }
        }
        if(!Player.gameover)
        {
            transform.position = new Vector3(-10, 0, 0);
        }
        DeadSay.GetComponent<UILabel>().text = NPCsay.Say;
	}
}
