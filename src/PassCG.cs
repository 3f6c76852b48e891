/*
 * Plays a timed slideshow in which a backdrop fades in, seventeen panels slide in and out in turn,
 * four logos scale and fade in, the backdrop fades out and the "start" scene loads. One float
 * timer drives it all: Update turns elapsed seconds into a three-second step number and a switch
 * picks the tweens for that step. Each case runs on every frame of its three-second window, not
 * once. Missing step numbers (8, 12, 15, 17, 20, 22, 24, 25, 27, 28) hold the current panels on
 * screen for an extra step.
 */
using UnityEngine;

public class PassCG : MonoBehaviour {
    /// <summary>
    /// Backdrop faded in by Start and faded back out at step 29, just before the scene changes.
    /// </summary>
    public GameObject baidi; 
    public GameObject CG1;
    public GameObject CG2;
    public GameObject CG3;
    public GameObject CG4;
    public GameObject CG5;
    public GameObject CG6;
    public GameObject CG7;
    public GameObject CG8;
    public GameObject CG9;
    public GameObject CG10;
    public GameObject CG11;
    public GameObject CG12;
    public GameObject CG13;
    public GameObject CG14;
    public GameObject CG15;
    public GameObject CG16;
    public GameObject CG17;
    public GameObject logo1;
    public GameObject logo2;
    public GameObject logo3;
    public GameObject logo4;
    /// <summary>
    /// Seconds since this component began updating; never reset, so the sequence runs once per
    /// scene load.
    /// </summary>
    private float timer;
    /// <summary>
    /// Step index derived from timer in Update; each step lasts three seconds.
    /// </summary>
    private int timerCG;

	void Start () {
        baidi.GetComponent<TweenAlpha>().PlayForward();
	}
	
	void Update () {
        // The cast truncates the timer before the integer division, so at timer 7.9 the value is
        // (int)7.9 = 7, and 7 / 3 = 2, which selects case 2; steps change at 3, 6, 9 seconds and
        // so on.
        timerCG = (int)(timer += Time.deltaTime) / 3;
        // Step 0 (the first three seconds) has no case, which leaves time for the backdrop fade
        // started in Start.
        switch (timerCG)
        {
            case 1:
                CG1.GetComponent<TweenPosition>().PlayForward();
                break;
            case 2:
                CG2.GetComponent<TweenPosition>().PlayForward();
                break;
            case 3:
                CG3.GetComponent<TweenPosition>().PlayForward();
                // From here on, each step slides a new panel in and reverses the panel shown two
                // steps earlier, so two panels are on screen at a time.
                CG1.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 4:
                CG4.GetComponent<TweenPosition>().PlayForward();
                CG2.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 5:
                CG5.GetComponent<TweenPosition>().PlayForward();
                CG3.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 6:
                CG6.GetComponent<TweenPosition>().PlayForward();
                CG4.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 7:
                CG7.GetComponent<TweenPosition>().PlayForward();
                CG5.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 9:
                CG8.GetComponent<TweenPosition>().PlayForward();
                CG6.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 10:
                CG9.GetComponent<TweenPosition>().PlayForward();
                CG7.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 11:
                CG10.GetComponent<TweenPosition>().PlayForward();
                CG8.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 13:
                CG11.GetComponent<TweenPosition>().PlayForward();
                CG9.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 14:
                CG12.GetComponent<TweenPosition>().PlayForward();
                CG10.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 16:
                CG13.GetComponent<TweenPosition>().PlayForward();
                CG11.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 18:
                CG14.GetComponent<TweenPosition>().PlayForward();
                CG12.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 19:
                CG15.GetComponent<TweenPosition>().PlayForward();
                CG13.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 21:
                CG16.GetComponent<TweenPosition>().PlayForward();
                CG14.GetComponent<TweenPosition>().PlayReverse();
                break;
            case 23:
                CG17.GetComponent<TweenPosition>().PlayForward();
                CG15.GetComponent<TweenPosition>().PlayReverse();
                break;
            // At step 26 (78 seconds) the last two panels slide out and all four logos grow and
            // fade in together.
            case 26:
                CG17.GetComponent<TweenPosition>().PlayReverse();
                CG16.GetComponent<TweenPosition>().PlayReverse();
                logo1.GetComponent<TweenScale>().PlayForward();
                logo2.GetComponent<TweenScale>().PlayForward();
                logo3.GetComponent<TweenScale>().PlayForward();
                logo4.GetComponent<TweenScale>().PlayForward();
                logo1.GetComponent<TweenAlpha>().PlayForward();
                logo2.GetComponent<TweenAlpha>().PlayForward();
                logo3.GetComponent<TweenAlpha>().PlayForward();
                logo4.GetComponent<TweenAlpha>().PlayForward();
                break;
            // At 87 seconds the backdrop fade is reversed.
            case 29:
                baidi.GetComponent<TweenAlpha>().PlayReverse();
                break;
            // At 90 seconds the scene is replaced, which ends the sequence.
            case 30:
                Application.LoadLevel("start");
                break;
        }
	}
}
