using UnityEngine;

/// <summary>
/// Global state of a battle: the level, the money and the records. Saves the record once on the
/// game over, and leaves for the ending once the last boss's death has played and paid.
/// </summary>
public class Game : MonoBehaviour {
	public static int level;
	public static int maxlevel;
	public static int Gold;
	public static int Diamonds;
	public static string NpcName;
	public static string DeadbyNpcName;
	public static string maxDeadbyNpcName;
	private bool saved;
	private float passtimer;

	void Start () {
		// PlayerPrefs "level" reads 0 on a first run, which is a new game at level 1.
		if (level < 1) {
			level = 1;
		}
	}

	void Update () {
		if (Player.gameover && !saved) {
			saved = true;
			DeadbyNpcName = NpcName;
			if (level > maxlevel) {
				maxlevel = level;
				maxDeadbyNpcName = NpcName;
			}
			PlayerPrefs.SetInt ("level", level);
			PlayerPrefs.SetInt ("maxlevel", maxlevel);
			PlayerPrefs.SetString ("DeadbyNpcName", DeadbyNpcName);
			PlayerPrefs.SetString ("maxDeadbyNpcName", maxDeadbyNpcName);
		}
		// The white knight sets Pass as it falls and pays 3 s later.
		if (Player.Pass && (passtimer += Time.deltaTime) > 3.5f) {
			Application.LoadLevel ("pass");
		}
	}
}
