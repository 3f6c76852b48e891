using UnityEngine;

/// <summary>
/// Shows the castle being hit while a monster raises CbifBehit.
/// </summary>
public class CbBehit : MonoBehaviour {
	public static bool CbifBehit;
	private bool showing;

	void Start () {
		CbifBehit = false;
	}

	void Update () {
		if (CbifBehit != showing) {
			showing = CbifBehit;
			GetComponent<Animator> ().Play (showing ? "BeHit" : "Idle");
		}
	}
}
