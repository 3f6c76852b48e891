using UnityEngine;

/// <summary>
/// Removes itself after 12 seconds or once the dragon dies.
/// </summary>
public class DarkDragonTSGJXS : MonoBehaviour 
{
	float timer;
// Update is called once per frame
void Update () 
	{
	timer+=Time.deltaTime;
	if (timer>=12||NpcDarkDragon.Dead)
	{
		Destroy(gameObject);
	}
	}
}
