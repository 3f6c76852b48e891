/*
 * Sizes this object's scroll bar to the fraction of HP left on every frame.
 */
using UnityEngine;

public class UIHP : MonoBehaviour {
    
    float HpBar;
	void Update () {
        // Both casts are needed; integer division would give 0 for any HP below the maximum.
        HpBar = (float)Player.Hp / (float)Player.HpMax;
        GetComponent<UIScrollBar>().barSize = HpBar;
	}
}
