using UnityEngine;

/// <summary>
/// The monster spawner. Each level brings its monster at this position, and NPCdead counts the
/// monsters still alive (two for the Gemini twins, who each pay); when it is back to 0 the next
/// level comes.
/// </summary>
public class NPC : MonoBehaviour {
	public static int NPCdead;
	public GameObject[] Npc;//按等级排列的怪物

	void Start () {
		Spawn ();
	}

	void Update () {
		if (NPCdead <= 0 && !Player.gameover) {
			Game.level++;
			PlayerPrefs.SetInt ("level", Game.level);
			Spawn ();
		}
	}

	void Spawn () {
		GameObject npc = Npc [(Game.level - 1) % Npc.Length];
		Instantiate (npc, transform.position, transform.rotation);
		NPCdead = npc.GetComponent<NpcGemini1> () != null ? 2 : 1;
	}
}
