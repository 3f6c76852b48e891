/*
 * Shows the current gold amount in this object's label on every frame.
 */
using UnityEngine;

public class UIGold : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
        GetComponent<UILabel>().text = Game.Gold.ToString();
	}
}
