/*
 * Closes a panel opened by another button: it resumes game time, reverses the panel's alpha and
 * scale tweens and, 0.2 seconds later, moves the panel off screen to x = -10.
 */
using UnityEngine;

public class UIClose : MonoBehaviour {

    public GameObject UI;
	private float timer;
	private bool on;
	
	
	
	void Update () {
	    if(on)
        {
            if ((timer += Time.deltaTime) >= 0.2)
            {
                UI.gameObject.transform.position = new Vector3(-10, 0, 0);
                timer = 0;
                on = false;
            }
        }
	}
	
	void OnClick () {
        // Time must be resumed first; while timeScale is 0, deltaTime is 0 and the close timer in
        // Update would never reach 0.2.
        Time.timeScale = 1;
        UI.GetComponent<TweenAlpha>().PlayReverse();
        UI.GetComponent<TweenScale>().PlayReverse();
        on = true;
	}
}
