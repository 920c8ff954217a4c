using UnityEngine;

/// <summary>
/// The player's HP. Pickups add to it, and every frame it is copied into GameScript.playerHP,
/// which the HP bar and the death check read.
/// </summary>
public class playerDamageControl : MonoBehaviour {
	public float playerHP = 100f;

	GameScript gameScript;

	void Start () {
		gameScript = (GameScript)FindObjectOfType(typeof(GameScript));
	}

	void Update () {
		gameScript.playerHP = playerHP;
	}
}
