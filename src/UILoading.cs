/*
 * Waits one second after the scene starts, then loads the "start" scene.
 */
using UnityEngine;

public class UILoading : MonoBehaviour {

    private float timer;

    void Update()
    {
        if ((timer += Time.deltaTime) >= 1)
        {
            Application.LoadLevel("start");
        }
    }
}
