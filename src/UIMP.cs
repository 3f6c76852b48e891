/*
 * Sizes this object's scroll bar to the fraction of MP left on every frame.
 */
using UnityEngine;

public class UIMP : MonoBehaviour {

    float MpBar;
    void Update()
    {
        MpBar = (float)Player.Mp / (float)Player.MpMax;
        GetComponent<UIScrollBar>().barSize = MpBar;
    }
}
