/*
 * Builds the title screen: Start restores volume, clears the game-over flag and loads saved
 * progress from PlayerPrefs into Game, and Update shows the best and current level with the name
 * stored for each. A click fades in a loading label. Two seconds later a white flash starts, and
 * after three seconds it loads "playing" when there is saved progress past level 1, or "say"
 * otherwise.
 */
using UnityEngine;

public class UIGamestart : MonoBehaviour {

    public UILabel loading;
    public UISprite baiguang;
    public UILabel zuigaolevel;
    public UILabel dangqianlevel;
    private float timer;
    private bool on;

    void Start()
    {
        AudioListener.volume = 1;
        Player.gameover = false;
        dangqianlevel.GetComponent<UILabel>().text = "【 开 始 】";
        // PlayerPrefs returns 0 or an empty string for missing keys, so a first run shows 00-00 as
        // the record.
        Game.maxlevel = PlayerPrefs.GetInt("maxlevel");
        Game.DeadbyNpcName = PlayerPrefs.GetString("DeadbyNpcName");
        Game.maxDeadbyNpcName = PlayerPrefs.GetString("maxDeadbyNpcName");
        Game.level = PlayerPrefs.GetInt("level");
    }

    void Update()
    {
        // Levels are stored as major * 100 + minor; 305 shows as "03-05".
        zuigaolevel.GetComponent<UILabel>().text = "最高纪录：" + (Game.maxlevel / 100).ToString("00") + "-" + (Game.maxlevel % 100).ToString("00") + "  " + Game.maxDeadbyNpcName;
        if (Game.level > 1)
        {
            dangqianlevel.GetComponent<UILabel>().text = "当前进度：" + (Game.level / 100).ToString("00") + "-" + (Game.level % 100).ToString("00") + "  " + Game.DeadbyNpcName;
        }
        // Level 0 (no save) matches neither branch and keeps the label set in Start.
        if (Game.level == 1)
        {
            dangqianlevel.GetComponent<UILabel>().text = "【 开 始 】";
        }
        if (on)
        {
            // Both the flash and the scene load are checked on each frame; the flash keeps being
            // replayed between 2 and 3 seconds.
            if ((timer += Time.deltaTime) > 2)
            {
                baiguang.GetComponent<TweenAlpha>().PlayForward();
                if (timer > 3)
                {
                    if (Game.level > 1)
                    {
                        Application.LoadLevel("playing");
                    }
                    if (Game.level <= 1)
                    {
                        Application.LoadLevel("say");
                    }
                }
            }
        }
    }

    void OnClick()
    {
        loading.GetComponent<TweenAlpha>().PlayForward();
        on = true;
        Player.gameover = false;
        Player.Pass = false;
    }
}
