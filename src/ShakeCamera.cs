using UnityEngine;

/// <summary>
/// Shakes the camera around its resting position while a heavy blow raises Zhendong.
/// </summary>
public class ShakeCamera : MonoBehaviour {
	public static bool Zhendong;
	private Vector3 rest;

	void Start () {
		Zhendong = false;
		rest = transform.position;
	}

	void Update () {
		if (Zhendong) {
			transform.position = rest + new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f), 0);
		} else {
			transform.position = rest;
		}
	}
}
