using UnityEngine;

public class UIDiamond : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // The label is rewritten every frame, so changes to Game.Diamonds show without any event.
        GetComponent<UILabel>().text = Game.Diamonds.ToString();
	}
}
